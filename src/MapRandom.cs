/*
 * Hands out the run's sequence of map sections and each section's speed for themes 1 to 3.
 * GetNextMapId walks the theme's row table with the cursor SceneMapId and returns either a fixed
 * map id or a random member of an id group. GetMapSpeed is called after it and reads the speed of
 * the row just used. When a table runs out, the theme's loop count rises and later speeds come
 * from that count. ResetMapRandom rewinds both for a new run.
 */
using UnityEngine;
using System.Collections;

public class MapRandom : MonoBehaviour {

	private int	mapIndex;

	private	int	nextMapIndex;
	
	private int sceneIndex;		//从1开始的角色场景数
	
	/// <summary>
	/// Set in Start to this instance so other scripts reach it statically.
	/// </summary>
	public static MapRandom self;
	
	/// <summary>
	/// Row cursor shared by all three themes; GetNextMapId advances it and rewinds it to 0 at the
	/// end of a table.
	/// </summary>
	public int	SceneMapId;
	
	/// <summary>
	/// Rows are {kind, value, speed}: kind 0 means value is the map id, and kind 1 means value is a
	/// 1-based index into mapTable whose group supplies a random id.
	/// </summary>
	public int[,]	mapIndexTable;
	
	private string[]	mapTable;
	
	/// <summary>
	/// Finished passes through each theme's table, indexed by themeId - 1.
	/// </summary>
	public int[]	sceneLoopCount;
	
	//主题，按照章节来定义，例如主题一，主题二等。影响界面场景，地面贴图
	public	int[,]	mapIndexTable1 = new int[,]{
		{0,2,200},{1,1,202},{0,33,204},						//开始场景
		{1,8,180},{1,10,200},{1,2,206},{1,2,208},{1,6,214},	//主题一
		{1,3,216},{1,3,216},{1,4,218},{1,4,220},{1,4,222},{1,5,226}, //主题二
		{1,9,220},{1,6,228}
	};
	/// <summary>
	/// Example: row {1,8,180} of mapIndexTable1 picks entry 7, "4,16", giving map 4 or 16 at speed
	/// 180.
	/// </summary>
	private	string[]	mapTable1 = new string[]{
		"1,3","5,6,7,9,10,11","12,13,15,17","8,18,19,20,21,22","26,27,28","29,30,31,32","33","4,16","23,14","24,25"
	};
	
	public	int[,]	mapIndexTable2 = new int[,]{
		{0,1,240},{1,10,240},{1,2,250},{1,3,250},{0,23,250},{1,3,250},{1,4,250},
		{1,1,260},{0,15,260},{0,8,260},{0,9,270},{0,10,270},{0,11,270},{0,12,280},{0,13,280},{0,14,280},{0,23,290}
	};
	
	private string[]	mapTable2 = new string[]{
		"18,19,20","16,17","2,3,4","5,6,7","8,9,10,11","12,13,14","1","23","15","21,22"
	};
	
	public	int[,]	mapIndexTable3 = new int[,]{
		{0,1,300},{0,2,300},{0,3,300},{0,4,300},{0,5,300},{0,6,300},{0,7,300},{1,1,300},{0,8,300},
		{0,12,290},{0,14,300},{0,9,290},{0,10,290},{0,11,300},{0,13,300},{1,1,300}
	};
	
	private	string[]	mapTable3 = new string[]{
		"16,17,18","2","3","4,5,6,7,8,12,14","9,10,11,13","1"
	};
	
	private	string[,]	dropTable = new string[,]{
		{"1","5","5"},{"2","5","5"},{"3","3","2"},{"4","3","2"}
	};
	
	private	int[]	dropConfig = new int[]{
		10,12,14
	};
	
	
	//掉落物品
	private	string[]	itemTable = new string[]{
		"血瓶","钻","安全毕"
	};
	
	private string[] 	cardTable = new string[]{
		"熊大卡一","熊大卡二","熊大卡三","熊大卡四","熊二卡一","熊二卡二"
	};
	
	private ArrayList	ownCard = new ArrayList();
	// Use this for initialization
	void Start () {
		self = this;
		sceneLoopCount = new int[3];
	}
	
	private void uploadPayInfo()
	{
		string  s="Imei Uid paySum";
		
	}
	
	private void connectServer()
	{
	}
	
	private void MapIndexRandom()
	{
		sceneIndex = 0;
		for(int i=0;i<mapIndexTable.GetLength(0);i++)
		{
			sceneIndex++;
			if(mapIndexTable[i,0] == 0)
			{
				nextMapIndex = mapIndexTable[i,1];
			}
			else if(mapIndexTable[i,0] == 1)
			{
				int tempMap = mapIndexTable[i,1]-1;
				if(tempMap < mapTable.Length)
				{
					string tempStr = mapTable[tempMap];
					string[] tmaps = tempStr.Split(","[0]);
					int iten = tmaps.Length;
					int j = Random.Range(0,iten);
					nextMapIndex = int.Parse(tmaps[j]);
				}
			}
			print("sceneIndex: "+sceneIndex+"   nextMapIndex: "+nextMapIndex);
		}
	}
	
	
	
	/// <summary>
	/// themeId must be 1 to 3. Past the last row it returns -1, counts a loop and rewinds, so the
	/// next call starts the table again; otherwise the cursor moves on by one.
	/// </summary>
	public int	GetNextMapId(int themeId)
	{
		if(themeId == 1)
		{
			mapIndexTable = mapIndexTable1;
			mapTable = mapTable1;
		}
		else if(themeId == 2)
		{
			mapIndexTable = mapIndexTable2;
			mapTable = mapTable2;
		}
		else if(themeId == 3)
		{
			mapIndexTable = mapIndexTable3;
			mapTable = mapTable3;
		}
		
		// Returned when the row is of neither kind or its group index is beyond mapTable.
		int tmapIndex = 1;
		if(SceneMapId >= mapIndexTable.GetLength(0))
		{
			sceneLoopCount[themeId - 1]++;
			SceneMapId = 0;
			return -1;
		}
		
		if(mapIndexTable[SceneMapId,0] == 0)
		{
			tmapIndex = mapIndexTable[SceneMapId,1];
		}
		else if(mapIndexTable[SceneMapId,0] == 1)
		{
			int tempMap = mapIndexTable[SceneMapId,1]-1;
			if(tempMap < mapTable.Length)
			{
				string tempStr = mapTable[tempMap];
				string[] tmaps = tempStr.Split(","[0]);
				int iten = tmaps.Length;
				// The upper bound of integer Random.Range is excluded, so each id in the group is
				// equally likely.
				int i = Random.Range(0,iten);
				tmapIndex = int.Parse(tmaps[i]);
			}	
		}
		SceneMapId++;
		return tmapIndex;
	}
	
	
	/// <summary>
	/// Row SceneMapId - 1 is the section GetNextMapId just returned; before any call, row 0 is
	/// used. After a loop, themes 1 and 2 return 300 and theme 3 returns 300 plus 20 per loop,
	/// capped at 400, so 3 loops give 360.
	/// </summary>
	public	int	GetMapSpeed(int themeId,int mapId)
	{
		if(themeId == 1)
		{
			if(sceneLoopCount[themeId - 1] > 0)
			{
				return	300;
			}
			mapIndexTable = mapIndexTable1;
			mapTable = mapTable1;
		}
		else if(themeId == 2)
		{
			if(sceneLoopCount[themeId - 1] > 0)
			{
				return 300;
			}
			mapIndexTable = mapIndexTable2;
			mapTable = mapTable2;
			
		}
		else if(themeId == 3)
		{
			if(sceneLoopCount[themeId - 1] > 0)
			{
				return Mathf.Min(400,300 + sceneLoopCount[themeId - 1]*20);
			}
			mapIndexTable = mapIndexTable3;
			mapTable = mapTable3;
		}
		
		int	mspeed = mapIndexTable[0,2];
		
		if(SceneMapId > 0)
		{
			mspeed = mapIndexTable[SceneMapId - 1,2];
		}
		
		return mspeed;
	}
	
	/// <summary>
	/// Needs Start to have created sceneLoopCount.
	/// </summary>
	public	void	ResetMapRandom()
	{
		SceneMapId = 0;
		for(int k=0;k<sceneLoopCount.Length;k++)
		{
			sceneLoopCount[k] = 0;
		}
	}
	
	
	
	private	void	mapDropItem(int mapIndex)
	{
		string dropItem = "不掉";
		
		for(int i=0;i<dropTable.GetLength(0);i++)
		{
			int	mp = int.Parse(dropTable[i,0]);
			if(mp == mapIndex)
			{
				int personP = int.Parse(dropTable[i,1]);
				int	rd = Random.Range(0,10);
				if(rd + 1 <= personP)
				{
					int quanP = int.Parse(dropTable[i,2]);
					int	quanRd = Random.Range(0,10);
					if(quanRd + 1 <= quanP)
					{
						ArrayList	NoGet = new ArrayList();
						for(int c=0;c<cardTable.Length;c++)
						{
							string cName = cardTable[c];
							bool ownName = false;
							for(int p=0;p<ownCard.Count;p++)
							{
								if(ownCard[p].Equals(cName))
								{
									ownName = true;
									break;
								}
							}
							if(!ownName)
							{
								NoGet.Add(cName);
							}
						}
						if(NoGet.Count == 0)
						{
							dropItem = "送钱";
							
						}
						else 
						{
							int getCard = Random.Range(0,NoGet.Count);
							dropItem = NoGet[getCard].ToString();
							ownCard.Add(dropItem);
						}
					}
					else
					{
						int	itemRd = Random.Range(0,itemTable.Length);
						dropItem = itemTable[itemRd];
					}
				}
				break;
			}
		}
		print("drop: "+dropItem);
	}
	
	private	void	isChangeMap()
	{
	}
}
