/// <summary>
/// Data types for missions. MissionType names the condition a mission checks, and MissionInfo holds
/// one mission's goal, a quantity optionally tied to targetId, plus its completion flag.
/// MissionList groups missions into a stage with its award, and missions holds the resolved
/// MissionInfo entries.
/// </summary>
public enum MissionType
{
	RunDistance,			//跑完某段距离，
	CollectCoin,			//收集金币
	CollectProp,			//收集道具
	BuyItem,				//商城购买
	ReachItem,				//经过了指定道具
	PlayTime,				//玩某局时间(累计)
	SlideObstacle,			//滑过障碍
	OwnedRoles,				//拥有角色
	AvoidObstacle,			//避开坑
	DefeatBoss,				//打败BOSS（附带钱也可获得）,PS:倒退的莎莎去拯救它
	OwnedPets,				//拥有宠物
	AttackObstacle,			 //攻击障碍
	ReachScore,				//达到某个分数
	Lottery,				//参与抽奖
	UseItem				    //使用道具
}

public class MissionInfo {
	public MissionType 	type;
	public int			id;
	public string 		name;
	public string 		detail;
	public int			quantity;
	public int			itemId;		//图标id
	public int			targetId;	//目标（将来可作具体配置，所有id写在一个枚举中，不分类）
	public bool			isComplete;
}

public class MissionList
{
	public int 		id;
	public string	name;
	public int[]	missionIds;	//只有编号
	public int		awardType;
	public int		awardNum;
	public string	awardDetail;
	public MissionInfo[] missions;	//返回的实体
}
