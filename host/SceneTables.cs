// The objects of each scene and the inspector values that the code reads (see Scenes.Make for the form of an
// entry). Objects whose scripts read each other in Awake come in the order the game needs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    const string UiAnchor = "UI Root/Camera/Anchor";
    const int Roles = 8;
    const string A = UiAnchor + "/";

    static readonly string[] Loading =
    {
        "StartLoading: StartLoading",
        "UI Root",
        "UI Root/Camera: Camera @10",
        "UI Root/Camera/Anchor",
        "UI Root/Camera/Anchor/LoadingUI: LoadingUI",
        "UI Root/Camera/Anchor/LoadingUI/progressBar: UISprite",
    };

    static readonly string[] Tools =
    {
        "TxtResolve: TxtResolve",
        "XmlOperator: XmlOperator",
        "JsonConfigReader: JsonConfigReader",
        "DymFontController: DymFontController",
        "DymFontController/label_ngui: UISysFontLabel",
        "DymFontController/label: SysFontText",
        "EXCELREADER: EXCELREADER",
    };

    /// <summary>The game's own state: fields that the code fills, tests for null or destroys.</summary>
    static readonly HashSet<string> Unset = new HashSet<string>
    {
        "MapManager.preMap", "MapManager.curMap", "MapManager.nextMap", "BossManager.boss", "PlayerControl.role",
        "PlayerControl.pet", "PlayerControl.petControl", "PlayerControl.modeCtrl", "PlayerControl.splineCtrl",
        "PlayerControl.magnetObject", "FairyControl.fairy", "FairyControl.anim", "FairyControl.playerControl",
        "GuideUI.cur", "UIHouse.xiongDa", "StartScene.xiongDa", "HunterControl.modelControl", "ModelControl.ani",
        "MapNode.StartPoint", "MapNode.EndPoint", "MapNode.EndPoint2", "AldeniaSDK.rankUsersInfo",
    };

    static IEnumerable<string> Demo()
    {
        return new[]
        {
            "PaymentManagerDemo: PaymentManagerDemo PaymentSDK",
            "Master: Master",
            "ProjectUtil: ProjectUtil",
            "GameManager: GameManager",
            "PlayerData: PlayerData",
            "RoleManager: RoleManager",
            "ExpManager: ExpManager",
            "AchievementManager: AchievementManager",
            "MissionManager: MissionManager",
            "RankManager: RankManager",
            "PuzzleManager: PuzzleManager",
            "PropManager: PropManager",
            "-PropManager/helmetParticle",
            "BossManager: BossManager AudioSource",
            "FairyManager: FairyManager",
            "PetManager: PetManager",
            "PetUpdateController: PetUpdateController",
            "PetEggMusicManager: PetEggMusicManager AudioSource",
            "PetEggParticleManager: PetEggParticleManager",
            "MusicManager: MusicManager AudioSource",
            "MapManager: MapManager",
            "MapRandom: MapRandom",
            "SceneLoadManager: SceneLoadManager",
            "AssetManager: AssetManager",
            "PlatformSDKManager: PlatformSDKManager AldeniaSDK",
            "LoadedLevelTrigger: LoadedLevelTrigger",
            "Player: PlayerControl CharacterController Scoll #Player",
            "Player/Fairy: FairyControl(off)",
            "-Player/hunter: HunterControl ModelControl ~Jump ~Slide ~OnPlayerDie",
            "Main Camera: Camera CameraFollow #MainCamera",
            "3DUIHouse: UIHouse",
            "3DUIHouse/Roles",
        }
        .Concat(Each("3DUIHouse/Roles/{0}: ~Idle ~LookLeft ~WalkIntoMirror ~WalkOutMirror ~Sit{0} ~Idle{0}", Roles))
        .Concat(new[]
        {
            "3DUIHouse/xiongEr",
            "3DUIHouse/mirror: ~OpenMirror ~CloseMirror",
            "3DUIHouse/PropPanel: ~OpenProp ~CloseProp",
            "3DUIHouse/startBtn",
            "3DUIHouse/UICamera: Camera UICameraControl ~camera1 ~camera3 ~camera4 ~camera5",
            "3DUIHouse/selectRole: SelectRoleUI",
            "UI Root",
            "UI Root/UIManager: UIManager",
            "UI Root/SDKLinkUI: SDKLinkUIManager",
            "UI Root/MissionCompleteTipUI: MissionCompleteTipUI",
            "UI Root/MainPetUIManager: MainPetUIManager",
            "UI Root/Camera: Camera @10",
            "UI Root/Camera/Anchor",
            A + "LoadingUI: MapLoading",
            A + "LoadingUI/progressBar: UISprite",
            "-" + A + "MainUI: MainUI",
            A + "MainUI/BuyCoinPanel: BuyCoinPanel",
            A + "MainUI/BuyCoinPanel/coin: UILabel",
            A + "MainUI/BuyCoinPanel/diamond: UILabel",
            "-" + A + "MainUI/moneyPanel",
            "-" + A + "GuideUI: GuideUI",
            "-" + A + "GuideUI/upPanel", "-" + A + "GuideUI/downPanel", "-" + A + "GuideUI/leftPanel",
            "-" + A + "GuideUI/rightPanel", "-" + A + "GuideUI/helmetPanel",
            "-" + A + "sevenDayRewardUI: SevenDayRewardUI",
        })
        .Concat(Each(A + "sevenDayRewardUI/{0}", 7))
        .Concat(new[]
        {
            "-" + A + "RoleUI: RoleUI",
            A + "RoleUI/nodes",
        })
        .Concat(Each(A + "RoleUI/nodes/{0}: UISprite", Roles))
        .Concat(new[] { A + "RoleUI/roles: ChangeRolesUI" })
        .Concat(Each(A + "RoleUI/roles/{0}: ~Idle ~WalkIntoMirror ~WalkOutMirror ~Sit{0} ~Idle{0}", Roles))
        .Concat(new[]
        {
            "-" + A + "PropUI: PropUI",
            A + "PropUI/tweenBoard: TweenPosition",
            "-" + A + "SkillUI: SkillUI",
            A + "SkillUI/tweenBoard: TweenPosition",
            "-" + A + "PauseUI: PauseUI",
            "-" + A + "GameRunUI: GameRunUI",
            A + "GameRunUI/distancePanel: TweenPosition",
            "-" + A + "GameRunUI/propProgress: PropProgressUI",
            A + "GameRunUI/magnetAni: ~btnShake", A + "GameRunUI/doubleAni: ~btnShake", A + "GameRunUI/helmetAni: ~btnShake",
            "-" + A + "StartGameUI: StartGameUI",
            "-" + A + "ScoreCountUI: ScoreCountPanel ScoreBoard",
            A + "ScoreCountUI/score: UILabel TweenScale", A + "ScoreCountUI/coin: UILabel TweenScale",
            A + "ScoreCountUI/distance: UILabel TweenScale",
            A + "ScoreCountUI/goldBox: TweenPosition ~tanchu",
            "-" + A + "ScoreCountUI/petEggGroup",
            "-" + A + "RescurrectionUI: ResurrectionUI",
            "-" + A + "DropBoxUI: DropBoxUI",
            A + "DropBoxUI/baoxiangAni: ~piaofu",
            "-" + A + "UpgradeUI: UpgradeUI",
            "-" + A + "MonkeyKingUI: MonkeyKingUI",
            "-" + A + "ExitUI: ExitGameUI",
            "-" + A + "BuyHelmetUI: BuyHelmetUI",
            "-" + A + "SinglePlankUI: SingleplankBridge GravityController",
            "-" + A + "LotteryUI: LotteryUI",
            A + "LotteryUI/awardInfo: UILabel TweenPosition TweenAlpha",
            A + "LotteryUI/awardInfoSys: UISysFontLabel TweenPosition TweenAlpha",
            "-" + A + "LotteryUI/lagan2",
            "-" + A + "PuzzleUI: PuzzleUI",
            "-" + A + "GetPuzzleUI: GetPuzzleUI",
            "-" + A + "CoinShopUI: CoinShopUI",
        })
        .Concat(Each(A + "CoinShopUI/{0}", 6))
        .Concat(new[]
        {
            "-" + A + "MissionUI: MissionUI",
            A + "MissionUI/tweenBoard: TweenPosition",
            A + "MissionUI/missionPanel: MissionInfoUI",
            "-" + A + "RankListUI: RankListUI",
            A + "RankListUI/tweenBoard: TweenPosition",
            "-" + A + "ShopUI: ShopUI",
            A + "ShopUI/PropPanel",
            "-" + A + "FairyInfoUI: FairyUI FairyInfoUI",
            "-" + A + "NewPetUI: PetUI",
            A + "NewPetUI/itemParent",
            A + "NewPetUI/nodes",
            "-" + A + "NewPetUI/jianyingGroup: JieYingUI",
            "-" + A + "paymentTipUI: PaymentTipUI",
            "-" + A + "activityDesUI: ActivityDesUI",
            "-" + A + "helpUI: HelpUI",
            "-" + A + "aboutUI: AboutUI",
            "-" + A + "internetTipUI: InternetTipUI",
            "-" + A + "itemTipUI: ItemTipUI",
            "-" + A + "paymentConfirm: PaymentConfirmUI",
            "-" + A + "paymentLimitTipUI: PaymentLimitTipUI",
            "-" + A + "paymentFreeTipUI: paymentFreeTipUI",
            "-" + A + "gameCenterUI: GameCenterUI",
        })
        .Concat(Each(A + "gameCenterUI/Button_{0}: BoxCollider", 6))
        .Concat(new[]
        {
            "-" + A + "inputUI: InputUI",
            "-" + A + "shotLoadingUI: ShotLoadingUI",
            "-" + A + "achievementUI: AchievementUI",
            A + "achievementUI/itemParent: AchievementList",
            "-" + A + "achieveRewardUI: AchievementRewardUI",
            A + "achieveRewardUI/rewardParent",
        })
        .Concat(Each(A + "achieveRewardUI/rewardParent/item_{0}", 6))
        .Concat(new[]
        {
            "-" + A + "achieveCompleteTip: TweenPosition",
            A + "achieveCompleteTip/explainLabel: UILabel",
            "-" + A + "petFoodShopUI: PetFoodShopUI",
            "-" + A + "RankPanelUI: RankPanel",
            A + "RankPanelUI/listView: ListViewGroup",
            A + "RankPanelUI/myRank: ListViewItem",
            "-" + A + "RewardPanel: RewardPanel",
            "-" + A + "ExchangeBannerPanel: ExchangeBannerPanel",
            "-" + A + "ActivityPanel: ActivityPanel",
            A + "ActivityPanel/img: Renderer",
            "-petParentTrans: PetModels @11",
        });
    }

    static void DemoValues()
    {
        var config = new System.Func<string, TextAsset>(name => TextAsset.FromFile(Path.Combine(Application.dataPath, "Resources/Config", name + ".txt")));
        Get<RoleManager>().rolesConfig = config("rolesConfig");
        Get<ExpManager>().exp = config("exp");
        Get<AchievementManager>().achievementTxt = config("achievement");
        Get<MissionManager>().missmissionInfoFile = config("missionInfo");
        Get<MissionManager>().missionListFile = config("missionList");
        int[] roads = { 33, 23, 18 };
        Get<AssetManager>().sceneMapNum = roads;
        Get<SceneLoadManager>().sceneMapNum = roads;
        for (int theme = 1; theme <= roads.Length; theme++)
            for (int id = 1; id <= roads[theme - 1]; id++)
                Resources.Register("scene" + theme + "/Road_" + theme + "_" + id, Road(theme, id));
        Get<AssetManager>().PropCoin = Prefab("coin: Coins BoxCollider", "coin/xigua1_2", "coin/xigua1_4");
        Get<UIManager>().House = Object("3DUIHouse");
        Get<CameraFollow>().target = Object("Player").transform;
        Get<SelectRoleUI>().roles = Object("3DUIHouse/Roles");
        Get<AldeniaSDK>().activityImg = Object(A + "ActivityPanel/img");
        Get<AldeniaSDK>().mCamera = Object("UI Root/Camera").GetComponent<Camera>();
        Get<SevenDayRewardUI>().items = Enumerable.Range(1, 7).Select(i => Object(A + "sevenDayRewardUI/" + i)).ToArray();
        Get<GameCenterUI>().buttons = Enumerable.Range(1, 6).Select(i => Object(A + "gameCenterUI/Button_" + i)).ToArray();
        Object("UI Root/Camera").GetComponent<Camera>().cullingMask = 1 << 10;
    }

    /// <summary>A road of a theme: its MapNode with the Start and End points.</summary>
    static GameObject Road(int theme, int id)
    {
        GameObject road = Prefab("Road_" + theme + "_" + id + ": MapNode", "Road_" + theme + "_" + id + "/Start", "Road_" + theme + "_" + id + "/End");
        road.GetComponent<MapNode>().ThemeID = theme;
        road.GetComponent<MapNode>().ID = id;
        road.transform.Find("End").localPosition = new Vector3(0, 0, 50);
        return road;
    }
}
