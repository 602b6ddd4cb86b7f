/*
 * Lays out pooled coins along the SplineController children of the coin object, one spline per
 * frame, and may put a drop box in the middle of one spline. It can also place a skill pickup at a
 * random child of the skill object and a puzzle above the MapNode start point. Awake sizes the
 * coins array before any placement. OnDisable returns or destroys everything this node spawned.
 */
using UnityEngine;
using System.Collections;

public class ObjectUtil : MonoBehaviour {
	public GameObject coin;
	public int coinCount=15;

	public GameObject other;

	public GameObject skill;

	public int shiftWidth=15;
	
	private string[] skillTags=new string[] {"magnet", "invincible"};
	
	private Transform[] item_pos;
	
	public GameObject bridge;

	private SplineController[] coinControllers;
	private int controllerCount;
	
	private GameObject[] coins;
	public bool shiftCoin;

	private GameObject skillObj;
	private GameObject treasureObj;
	private GameObject puzzleObj;

	private GameObject dropBox;
	public string[] activeTrapTags;
	// Use this for initialization
	void Awake () {
		coinCount=0;
		controllerCount=coin.transform.GetChildCount();
		if(controllerCount>0){
			coinControllers=new SplineController[controllerCount];
			for(int i=0;i<controllerCount;i++){
				coinControllers[i]=coin.transform.GetChild(i).GetComponent< SplineController>();
				// The slot count is the sum of the floored spline durations. For example,
				// durations 5.7 and 4.2 give 5+4 = 9 slots in coins.
				coinCount+= Mathf.FloorToInt(coinControllers[i].Duration);
			}
		}
		coins=new GameObject[coinCount];//保存金币prefab.
		
		if (skill != null)
		{
			int itemNum=skill.transform.GetChildCount();
			if(itemNum>0){
				item_pos=new Transform[itemNum];
				for(int i=0;i<itemNum;i++){
					item_pos[i]=skill.transform.GetChild(i);
				}
			}
			
		}
	
	}

	public void ShowCoins(){
		Debug.Log("ShowCoins  controllerCount:"+controllerCount);
		if (controllerCount > 0)
		{
			StartCoroutine("CreateCoins");
		}
	}
	/// <summary>
	/// Runs as a coroutine started by ShowCoins. coinId walks the coins array across all splines in
	/// the same order Awake counted them, so every slot index stays in range.
	/// </summary>
	private IEnumerator CreateCoins(){//协成加载金币  分散运算
		
		int dropBoxId=-1;//上一个轨道上有宝箱
		
		if(ItemDropMgr.IsDropBox()){
			// Random.Range with ints excludes the upper bound, so this picks one existing spline
			// index.
			dropBoxId=Random.Range(0,controllerCount);//宝箱随机放在sector的一条曲线轨道上面
		}
		int coinId=0;//计算是第几个金币
		
		for(int id=0;id<controllerCount;id++){
			SplineController controller=coinControllers[id];
			//控制点初始化 设置轨道 按长度
			controller.Setup(true);//控制点 单独设置 为了知道当前点的运动方向

			float shiftFactor = 0;
			// Recomputed per spline. After this coroutine, coinCount holds only the last spline's
			// count, not the total.
			coinCount= Mathf.FloorToInt(controller.Duration);
			for (int i = 0; i < coinCount; i++){
				// On the chosen spline, the middle index (for example, 2 of 5) gets the drop box
				// instead of a coin. coinId still advances, so that coins slot stays null.
				if(dropBoxId==id&&i==coinCount/2){//宝箱在中间
					
					dropBox=AssetManager.self.CreatePuzzle();
					dropBox.transform.rotation=Quaternion.Euler(0,0,0);
					// Points are spread evenly from start to end. With 5 items the percents are 0,
					// 0.25, 0.5, 0.75 and 1.
					dropBox.transform.position= controller.getPointAtPercent(i*1f / (coinCount-1));
					
				}else{
					coins[coinId]= AssetManager.self.GetCoin();
					coins[coinId].transform.rotation= controller.getQuaternionAtPercent(i*1f / (coinCount-1));
					coins[coinId].transform.position= controller.getPointAtPercent(i*1f / (coinCount-1));//控制点 位置 的设置通过曲线的初始化
				}
				coinId++;
			}
			// Yields once per spline to spread the setup over frames.
			yield return 1;
		}

	}
	
	public void ShowSkill(bool show){
		if (show)
		{
			
			// Random.Range with ints is upper-exclusive, so both picks stay inside their arrays.
			var skillType=skillTags[UnityEngine.Random.Range(0,skillTags.Length)];
			
			var pos= item_pos[UnityEngine.Random.Range(0,item_pos.Length)];
			
			skillObj=PropManager.self.getSkill(skillType);
			
			skillObj.transform.rotation=pos.rotation;
			skillObj.transform.position=pos.position;
			skillObj.SetActive(true);
		}
		
	}	

	public void ShowPuzzle(){
		if(PuzzleManager.self.isCreatePuzzle()){
			puzzleObj=AssetManager.self.CreatePuzzle();
			
			Transform tran=gameObject.GetComponent<MapNode>().StartPoint;
			
			// Places the puzzle 10 units along the start point's local up axis.
			puzzleObj.transform.position=tran.position+tran.transform.up*10;
			
		}
	}	

	public void ShowItemDrap(){//有几率
			if(ItemDropMgr.IsDropBox()){
			}
	}	
	
	/// <summary>
	/// Editor-only preview. It rebuilds the controller array and draws a coin icon at the same
	/// percents CreateCoins uses.
	/// </summary>
	void OnDrawGizmosSelected(){

		controllerCount=coin.transform.GetChildCount();
		if(controllerCount>0){
			coinControllers=new SplineController[controllerCount];
			for(int i=0;i<controllerCount;i++){
				coinControllers[i]=coin.transform.GetChild(i).GetComponent< SplineController>();
				}
		}
		
		
		SplineController item=null;
		
		for(int id=0;id<controllerCount;id++){
			item=coinControllers[id];
			if(item){
				item.Setup(true);

				for (int i = 0, count = Mathf.FloorToInt(item.Duration); i < count; i++){
					float per=i*1f / (count-1);
					var positon= item.getPointAtPercent(per);
					
					Gizmos.DrawIcon(positon,"coin.png");
				}	
			}
			
		}
	}

	void OnEnable () {
		if(other!=null){
			other.SetActive(true);
		}
	}

	/// <summary>
	/// Coins go back to the AssetManager pool, while the skill, drop box and puzzle objects are
	/// destroyed. Nulling the fields stops a later disable from touching them again.
	/// </summary>
	void  OnDisable() {

		for(int i=0;i<coins.Length;i++){
			if(coins[i]!=null){
				AssetManager.self.PutbackCoin (coins[i]);
				coins[i] =null;
			}
		}
		if(skillObj!=null){
			Destroy(skillObj);
			skillObj =null;
		}
		if(dropBox!=null){
			Destroy(dropBox );
		}
		dropBox=null;

		if(puzzleObj!=null){
			Destroy(puzzleObj);
		}
		puzzleObj =null;
	}
}
