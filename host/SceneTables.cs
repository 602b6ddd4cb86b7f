// The objects of each scene and the inspector values that the code reads (see Scenes.Make for the form of an
// entry). Objects whose scripts read each other in Awake come in the order the game needs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Panels in Scenes.cs finds the anchor by comparing PathOf of each scene object with this
    /// path, so it must equal the anchor entry of the tables. Loading and Tools write the same path
    /// out in full rather than through this constant.
    /// </summary>
    const string UiAnchor = "UI Root/Camera/Anchor";
    /// <summary>
    /// One count serves every per-role list. Each expands 3DUIHouse/Roles, RoleUI/nodes,
    /// RoleUI/roles and RoleUI/guangzi to 1 through 8, and DemoValues builds guangzis and
    /// selectRoleMusic1 to selectRoleMusic8 from it. Changing it keeps the tables and the arrays
    /// the same length.
    /// </summary>
    const int Roles = 8;
    /// <summary>
    /// This is the anchor path with its trailing slash, so A + "MainUI" gives "UI
    /// Root/Camera/Anchor/MainUI". An inactive entry is written "-" + A + ..., because Make looks
    /// for the '-' only at the very start of the path.
    /// </summary>
    const string A = UiAnchor + "/";
    /// <summary>The pets of the pet data (Assets/StreamingAssets/petConfig.txt).</summary>
    const int Pets = 6;
    /// <summary>
    /// These are the rows of the rank list. Demo's table makes listView/item_1 to item_20, each
    /// with a nameLabel and a scoreLabel, and DemoValues hands the same twenty rows to
    /// ScollFriendList.friendList in that order.
    /// </summary>
    const int RankRows = 20;
    /// <summary>The exchange banner's pictures, by the codes that their names end in.</summary>
    static readonly string[] ExchangeImages = { "5054", "5055", "5056", "5057", "5059" };

    /// <summary>
    /// Install builds scene 0 with Make alone, with no values step, and then Wire fills LoadingUI's
    /// references from these objects. Each entry comes after its parent, because Make looks a
    /// parent up among the objects already made or in the scene.
    /// </summary>
    static readonly string[] Loading =
    {
        "StartLoading: StartLoading",
        "UI Root",
        "UI Root/Camera: Camera @10",
        "UI Root/Camera/Anchor",
        "UI Root/Camera/Anchor/LoadingUI: LoadingUI",
        "UI Root/Camera/Anchor/LoadingUI/progressBar: UISprite",
    };

    /// <summary>
    /// In scene 2 the reader objects sit at the root, followed by a UI camera on layer 10 with the
    /// font label objects under the anchor. Install runs ToolsValues after Make and before Wire,
    /// and Wire skips any field that is already set, so the text given in ToolsValues is kept.
    /// </summary>
    static readonly string[] Tools =
    {
        "EXCELREADER: EXCELREADER",
        "TxtResolve: TxtResolve",
        "XmlOperator: XmlOperator",
        "JsonConfigReader: JsonConfigReader",
        "UI Root",
        "UI Root/Camera: Camera @10",
        "UI Root/Camera/Anchor",
        "UI Root/Camera/Anchor/DymFontController: DymFontController",
        "UI Root/Camera/Anchor/DymFontController/label_ngui: UISysFontLabel",
        "UI Root/Camera/Anchor/DymFontController/label: SysFontText",
    };

    /// <summary>The file that the start names for TxtResolve's text (--text FILE), as its inspector would.</summary>
    public static string ToolsText;

    /// <summary>TxtResolve's text is the file that the start names, else the pet data file as it lies in StreamingAssets
    /// (the encoded one that ships).</summary>
    static void ToolsValues()
    {
        // When ToolsText is null, the ?? falls back to StreamingAssets/petConfig.txt. Any non-null
        // value is used unchanged as the path.
        Get<TxtResolve>().txt = TextAsset.FromFile(ToolsText ?? Path.Combine(Application.streamingAssetsPath, "petConfig.txt"));
    }

    /// <summary>The game's own state: fields that the code fills, tests for null or destroys.</summary>
    static readonly HashSet<string> Unset = new HashSet<string>
    {
        "MapManager.preMap", "MapManager.curMap", "MapManager.nextMap", "BossManager.boss", "PlayerControl.role",
        "PlayerControl.pet", "PlayerControl.petControl", "PlayerControl.modeCtrl", "PlayerControl.splineCtrl",
        "PlayerControl.magnetObject", "FairyControl.fairy", "FairyControl.anim", "FairyControl.playerControl",
        "GuideUI.cur", "UIHouse.xiongDa", "StartScene.xiongDa", "HunterControl.modelControl", "ModelControl.ani",
        "MapNode.StartPoint", "MapNode.EndPoint", "MapNode.EndPoint2", "AldeniaSDK.rankUsersInfo",
        "NcDetachObject.m_LinkGameObject", "UITweener.eventReceiver", "BossControl.target", "BossShanControl.target",
    };

    /// <summary>
    /// Scene 1's table is one lazy sequence. Each Concat adds its entries in order, and Make reads
    /// them front to back, so here too a parent entry must come before its children. Each fills
    /// every {0} of its format with the same number, so Each("3DUIHouse/Roles/{0}: ... ~Sit{0}
    /// ~Idle{0}", 8) gives "3DUIHouse/Roles/3: ... ~Sit3 ~Idle3" for the third role. MissionPanel
    /// adds the same sixteen entries under MissionUI and again under GameRunUI, and EndPanels
    /// closes the table.
    /// </summary>
    static IEnumerable<string> Demo()
    {
        // The managers come first at the root, each script on its own object. "Player: ... #Player
        // ~GrowUp" gives the player the Player tag and an Animation holding a GrowUp clip.
        // "FairyControl(off)" adds that script disabled, and the leading '-' on Player/hunter
        // leaves that object inactive.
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
            "Player: PlayerControl CharacterController Scoll #Player ~GrowUp",
            "Player/Fairy: FairyControl(off)",
            "Player/cameraTarget: CameraTarget",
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
            "3DUIHouse/startBtn: Renderer",
            "3DUIHouse/UICamera: Camera UICameraControl ~camera1 ~camera3 ~camera4 ~camera5",
            "3DUIHouse/selectRole: SelectRoleUI",
            "3DUIHouse/bear: HouseAnimControl ~Eat1 ~Eat2",
            "3DUIHouse/bird: RandomAniControl ~Idle1 ~Idle2",
            "3DUIHouse/gift: lipinrotate",
            "3DUIHouse/shadow: Renderer DrawShadow",
            "Sky: SkyBall",
            "UI Root",
            "UI Root/UIManager: UIManager",
            "UI Root/MissionCompleteTipUI: MissionCompleteTipUI",
            "UI Root/MainPetUIManager: MainPetUIManager",
            "UI Root/Camera: Camera @10",
            "UI Root/Camera/Anchor",
            A + "SDKLinkUI: SDKLinkUIManager",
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
            A + "RoleUI/petIcon: TweenScale", A + "RoleUI/name2: UISysFontLabel", A + "RoleUI/roleInfo2: UISysFontLabel",
            A + "RoleUI/specialskill2: UISysFontLabel", A + "RoleUI/scoreAdd2: UISysFontLabel", A + "RoleUI/level2: UISysFontLabel",
            A + "RoleUI/buyButton", A + "RoleUI/buyButton/price1: UILabel", A + "RoleUI/buyButton/moneyIcon: UISprite",
            A + "RoleUI/cost2", A + "RoleUI/cost2/price2: UILabel", A + "RoleUI/cost2/moneyIcon2: UISprite", A + "RoleUI/guangzi",
        })
        .Concat(Each("-" + A + "RoleUI/guangzi/{0}", Roles))
        .Concat(new[]
        {
            "-" + A + "PropUI: PropUI",
            A + "PropUI/tweenBoard: TweenPosition",
            "-" + A + "MainUI/shopPanel",
            "-" + A + "MainUI/shopPanel/SkillUI: SkillUI",
            A + "MainUI/shopPanel/SkillUI/tweenBoard: TweenPosition",
        })
        .Concat(Each(A + "MainUI/shopPanel/SkillUI/skill{0}", 4)).Concat(Each(A + "MainUI/shopPanel/SkillUI/skill{0}/level: UISprite", 4))
        .Concat(Each(A + "MainUI/shopPanel/SkillUI/skill{0}/buyBtn", 4)).Concat(Each(A + "MainUI/shopPanel/SkillUI/skill{0}/buyBtn/price: UILabel", 4))
        .Concat(new[]
        {
            "-" + A + "PauseUI: PauseUI",
            A + "PauseUI/score: UILabel", A + "PauseUI/coin: UILabel", A + "PauseUI/distance: UILabel",
            "-" + A + "GameRunUI: GameRunUI",
            A + "GameRunUI/distancePanel: TweenPosition",
            A + "GameRunUI/score: UILabel", A + "GameRunUI/coin: UILabel", A + "GameRunUI/distance: UILabel",
            A + "GameRunUI/puzzle", A + "GameRunUI/boxSprite: UISprite",
            "-" + A + "GameRunUI/propProgress: PropProgressUI",
            A + "GameRunUI/magnetAni: ~btnShake", A + "GameRunUI/doubleAni: ~btnShake", A + "GameRunUI/helmetAni: ~btnShake",
            "-" + A + "StartGameUI: StartGameUI",
            "-" + A + "ScoreCountUI: ScoreCountPanel ScoreBoard",
            A + "ScoreCountUI/score: UILabel TweenScale", A + "ScoreCountUI/coin: UILabel TweenScale",
            A + "ScoreCountUI/distance: UILabel TweenScale",
            A + "ScoreCountUI/goldBox: TweenPosition ~tanchu",
            "-" + A + "ScoreCountUI/petEggGroup",
            A + "ScoreCountUI/petEggGroup/petTipLabel: UILabel",
            "-" + A + "RescurrectionUI: ResurrectionUI",
            "-" + A + "DropBoxUI: DropBoxUI",
            A + "DropBoxUI/baoxiangAni: ~piaofu",
            "-" + A + "UpgradeUI: UpgradeUI",
            A + "UpgradeUI/price: UILabel",
            "-" + A + "MonkeyKingUI: MonkeyKingUI",
            "-" + A + "ExitUI: ExitGameUI",
            "-" + A + "BuyHelmetUI: BuyHelmetUI",
            A + "SinglePlankUI: SingleplankBridge GravityController", A + "SinglePlankUI/pointer: UISprite",
            "-" + A + "LotteryUI: LotteryUI",
            A + "LotteryUI/awardInfo: UILabel TweenPosition TweenAlpha",
            A + "LotteryUI/awardInfoSys: UISysFontLabel TweenPosition TweenAlpha",
            "-" + A + "LotteryUI/lagan2",
            "-" + A + "PuzzleUI: PuzzleUI",
        })
        .Concat(Each(A + "PuzzleUI/group_{0}: UILabel", 4))
        .Concat(new[]
        {
            "-" + A + "GetPuzzleUI: GetPuzzleUI",
            A + "GetPuzzleUI/board: TweenScale",
            A + "GetPuzzleUI/board/puzzle: UISprite",
            "-" + A + "CoinShopUI: CoinShopUI",
        })
        .Concat(Each(A + "CoinShopUI/{0}", 6))
        .Concat(new[]
        {
            "-" + A + "MissionUI: MissionUI",
            A + "MissionUI/tweenBoard: TweenPosition",
        })
        .Concat(MissionPanel(A + "MissionUI/missionPanel")).Concat(MissionPanel(A + "GameRunUI/missionPanel"))
        .Concat(new[]
        {
            "-" + A + "RankListUI: RankListUI",
            A + "RankListUI/tweenBoard: TweenPosition",
            "-" + A + "ShopUI: ShopUI",
            A + "ShopUI/PropPanel",
            "-" + A + "FairyInfoUI: FairyUI FairyInfoUI",
            A + "FairyInfoUI/nameLabel: UILabel",
            "-" + A + "NewPetUI: PetUI",
            A + "NewPetUI/itemParent",
            A + "NewPetUI/nodes",
            "-" + A + "NewPetUI/jianyingGroup: JieYingUI",
            A + "NewPetUI/jianyingGroup/Name: UILabel", A + "NewPetUI/jianyingGroup/Plane: Renderer",
            A + "NewPetUI/jianyingGroup/GoCollect", A + "NewPetUI/jianyingGroup/Sure",
            A + "NewPetUI/jianyingGroup/role: UISprite", A + "NewPetUI/jianyingGroup/PropertyLabel: UILabel",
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
            A + "gameCenterUI/activityImg: Renderer HelfScreenImage",
        })
        .Concat(Each(A + "gameCenterUI/Button_{0}: BoxCollider UIButton", 6))
        .Concat(new[]
        {
            "-" + A + "inputUI: InputUI",
            A + "inputUI/input: UIInput",
            A + "inputUI/input/label: UILabel",
            "-" + A + "shotLoadingUI: ShotLoadingUI",
            "-" + A + "achievementUI: AchievementUI",
            A + "achievementUI/itemParent: AchievementList",
            A + "achievementUI/numTip",
            A + "achievementUI/numTip/numTipLabel: UILabel",
            "-" + A + "achieveRewardUI: AchievementRewardUI",
            A + "achieveRewardUI/rewardParent",
        })
        .Concat(Each(A + "achieveRewardUI/rewardParent/item_{0}", 6))
        .Concat(Each(A + "achieveRewardUI/rewardParent/item_{0}/shineSp", 6))
        .Concat(Each(A + "achieveRewardUI/rewardParent/item_{0}/gotRewardSp", 6))
        .Concat(new[]
        {
            "-" + A + "achieveCompleteTip: TweenPosition",
            A + "achieveCompleteTip/explainLabel: UILabel",
            "-" + A + "petFoodShopUI: PetFoodShopUI",
            "-" + A + "RankPanelUI: RankPanel",
            A + "RankPanelUI/listView: ListViewGroup ScollFriendList",
        })
        .Concat(Each(A + "RankPanelUI/listView/item_{0}: ListViewItem", RankRows))
        .Concat(Each(A + "RankPanelUI/listView/item_{0}/nameLabel: UILabel", RankRows))
        .Concat(Each(A + "RankPanelUI/listView/item_{0}/scoreLabel: UILabel", RankRows))
        .Concat(new[]
        {
            A + "RankPanelUI/myRank: ListViewItem",
            A + "RankPanelUI/myRank/nameLabel: UILabel", A + "RankPanelUI/myRank/scoreLabel: UILabel", A + "RankPanelUI/myRank/rankLabel: UILabel",
            A + "RewardPanel: RewardPanel",
            "-" + A + "RewardPanel/rewardGroup",
            A + "RewardPanel/rewardGroup/rewardTipsLabel: UILabel", A + "RewardPanel/rewardGroup/numLabel: UILabel",
            A + "RewardPanel/rewardGroup/icon_1", A + "RewardPanel/rewardGroup/icon_2",
            "-" + A + "RewardPanel/inputGroup",
            A + "RewardPanel/inputGroup/inputTipsLabel: UILabel", A + "RewardPanel/inputGroup/nameLabel: UILabel",
            A + "RewardPanel/inputGroup/phoneLabel: UILabel",
            "-" + A + "ExchangeBannerPanel: ExchangeBannerPanel",
        })
        .Concat(ExchangeImages.Select(code => A + "ExchangeBannerPanel/exchangeImg" + code + ": Renderer"))
        .Concat(Each(A + "ExchangeBannerPanel/point_{0}: UISprite", ExchangeImages.Length))
        .Concat(new[]
        {
            "-" + A + "ActivityPanel: ActivityPanel",
            A + "ActivityPanel/img: Renderer AldeniaActivityImage",
            "-petParentTrans: PetModels @11",
        })
        .Concat(Each("petParentTrans/jianying{0}: Renderer @11", Pets))
        .Concat(EndPanels);
    }

    /// <summary>
    /// Install calls this after Make(Demo()) and before Wire. Every field set here is non-null when
    /// Wire runs, so Wire leaves it as it is, while the references not set here are filled by
    /// Wire's naming rules. Each Get and Object call needs its object to have been built by Demo's
    /// table.
    /// </summary>
    static void DemoValues()
    {
        // Maps a config name to a text file under Assets/Resources/Config, so config("exp") reads
        // Resources/Config/exp.txt.
        var config = new System.Func<string, TextAsset>(name => TextAsset.FromFile(Path.Combine(Application.dataPath, "Resources/Config", name + ".txt")));
        Get<RoleManager>().rolesConfig = config("rolesConfig");
        Get<ExpManager>().exp = config("exp");
        Get<AchievementManager>().achievementTxt = config("achievement");
        Get<MissionManager>().missmissionInfoFile = config("missionInfo");
        Get<MissionManager>().missionListFile = config("missionList");
        // Roads per theme: 33 for theme 1, 23 for theme 2 and 18 for theme 3. Both managers get
        // this one array object, so they agree on the counts.
        int[] roads = { 33, 23, 18 };
        Get<AssetManager>().sceneMapNum = roads;
        Get<SceneLoadManager>().sceneMapNum = roads;
        // Registers 33 + 23 + 18 = 74 roads under their Resources paths. The theme is 1-based,
        // hence roads[theme - 1], so theme 2, id 5 is registered as "scene2/Road_2_5".
        for (int theme = 1; theme <= roads.Length; theme++)
            for (int id = 1; id <= roads[theme - 1]; id++)
                Resources.Register("scene" + theme + "/Road_" + theme + "_" + id, Road(theme, id));
        RunValues();
        // UIManager gets the 3DUIHouse root object itself.
        Get<UIManager>().House = Object("3DUIHouse");
        // The UI camera's clips call UICameraControl as they end (camera1 into the shop, camera3 into the missions) and,
        // played back by UIManager's ShopBackMain and MissionBackMain, as they come back to their start.
        Animation uiCamera = Object("3DUIHouse/UICamera").animation;
        // Each tuple gets a start event at time 0 and an end event at the clip's length. camera1
        // gets ShopBackMain and ShowShopUI, and camera3 gets ShowMainUI and ShowMissionUI. camera4
        // and camera5 get no events.
        foreach ((string clip, string start, string end) in new[] { ("camera1", "ShopBackMain", "ShowShopUI"), ("camera3", "ShowMainUI", "ShowMissionUI") })
        {
            // These clips exist only because Demo's entry for 3DUIHouse/UICamera lists ~camera1
            // and ~camera3. GetClip would find no clip for a name not listed there.
            uiCamera.GetClip(clip).AddEvent(new AnimationEvent { time = 0f, functionName = start });
            uiCamera.GetClip(clip).AddEvent(new AnimationEvent { time = uiCamera.GetClip(clip).length, functionName = end });
        }
        // The follow camera here and SkyBall two lines down both track the Player root's
        // transform.
        Get<CameraFollow>().target = Object("Player").transform;
        Get<SelectRoleUI>().roles = Object("3DUIHouse/Roles");
        Get<SkyBall>().player = Object("Player").transform;
        // lipinrotate, on 3DUIHouse/gift, gets an endtime of 2.
        Get<lipinrotate>().endtime = 2;
        // Effects, PetValues, ProgressValues and EndValues each set the values of their own part
        // of the scene. Effects needs the PlayerControl and PetEggParticleManager made by the
        // table above.
        Effects();
        // PetValues also moves UI Root and sets the culling masks of Main Camera and
        // 3DUIHouse/UICamera. The UI Root camera's own mask is set at the end of this method.
        PetValues();
        // There is one guangzi object per role, at index i - 1 for role i. These entries are
        // inactive in the table, and Transform.Find, which Object uses, also finds inactive
        // children.
        Get<ChangeRolesUI>().guangzis = Enumerable.Range(1, Roles).Select(i => Object(A + "RoleUI/guangzi/" + i)).ToArray();
        // Eight blank clips named selectRoleMusic1 to selectRoleMusic8, one per role in role
        // order.
        Get<MusicManager>().selectRoleMusic = Enumerable.Range(1, Roles).Select(i => (AudioClip)Placeholder(typeof(AudioClip), "selectRoleMusic" + i)).ToArray();
        Get<MusicManager>().deadZhuantou = new[] { (AudioClip)Placeholder(typeof(AudioClip), "deadZhuantou1"), (AudioClip)Placeholder(typeof(AudioClip), "deadZhuantou2") };
        // A one-object prefab carrying a UILabel and an AlertItem, built outside the scene and
        // wired by Prefab.
        Get<UIManager>().AlertTip = Prefab("AlertTip: UILabel AlertItem");
        ProgressValues();
        EndValues();
        // AldeniaSDK sits on the PlatformSDKManager object. Its image is the ActivityPanel's img,
        // and its camera is the UI Root camera, not 3DUIHouse/UICamera.
        Get<AldeniaSDK>().activityImg = Object(A + "ActivityPanel/img");
        Get<AldeniaSDK>().mCamera = Object("UI Root/Camera").GetComponent<Camera>();
        // Seven items, matching Each(A + "sevenDayRewardUI/{0}", 7) in the table.
        Get<SevenDayRewardUI>().items = Enumerable.Range(1, 7).Select(i => Object(A + "sevenDayRewardUI/" + i)).ToArray();
        // Six buttons, matching the six Button_ entries of the table.
        Get<GameCenterUI>().buttons = Enumerable.Range(1, 6).Select(i => Object(A + "gameCenterUI/Button_" + i)).ToArray();
        // myRank and the twenty list rows all carry ListViewItem, so Get<ListViewItem> would
        // return whichever one it meets first. This row is therefore reached by its path and
        // marked as the user's own row.
        Object(A + "RankPanelUI/myRank").GetComponent<ListViewItem>().userRank = true;
        // friendList holds item_1 to item_20 in order, so its length follows RankRows.
        Get<ScollFriendList>().friendList = Enumerable.Range(1, RankRows).Select(i => Object(A + "RankPanelUI/listView/item_" + i)).ToArray();
        Get<HelfScreenImage>().recieveTarget = Object(A + "gameCenterUI");
        Get<RewardPanel>().itemicons = new[] { Object(A + "RewardPanel/rewardGroup/icon_1"), Object(A + "RewardPanel/rewardGroup/icon_2") };
        // The images follow the order of ExchangeImages, so the first is exchangeImg5054, the name
        // the table gave it.
        Get<ExchangeBannerPanel>().imgs = ExchangeImages.Select(code => Object(A + "ExchangeBannerPanel/exchangeImg" + code)).ToArray();
        // One UISprite point per image. ExchangeImages holds five codes, so the points are point_1
        // to point_5.
        Get<ExchangeBannerPanel>().points = Enumerable.Range(1, ExchangeImages.Length).Select(i => Object(A + "ExchangeBannerPanel/point_" + i).GetComponent<UISprite>()).ToArray();
        // 1 << 10 is 1024, a mask of layer 10 alone. That is the layer Install names NGUI and the
        // one the UI entries are put on with @10.
        Object("UI Root/Camera").GetComponent<Camera>().cullingMask = 1 << 10;
    }

    /// <summary>The progress panels' values: the mission tip, the achievement row and the tip that UIManager hides when
    /// its tween ends, the puzzle panel's card labels, and PuzzleManager's four groups of four pieces (as its sixteen
    /// piece names count them).</summary>
    static void ProgressValues()
    {
        // Prefab returns the first entry made, so the first line of the table is the prefab root
        // and the later lines are its children.
        Get<MissionCompleteTipUI>().MissionCompleteTip = Prefab("MissionCompleteTip", "MissionCompleteTip/detail: UILabel");
        // The achievement row prefab: item with an AchievementListItem and, under it, three labels
        // and completeSp.
        Get<AchievementUI>().item = Prefab("item: AchievementListItem", "item/nameLabel: UILabel", "item/progressLabel: UILabel",
            "item/rewardLabel: UILabel", "item/completeSp");
        // UITweener.eventReceiver is listed in Unset, so Wire leaves it empty. The receiver and
        // the method called at the end of the tween are given only here.
        TweenPosition tip = Object(A + "achieveCompleteTip").GetComponent<TweenPosition>();
        tip.eventReceiver = Object("UI Root/UIManager");
        // When the tip's tween finishes, onAchieveTipHideOver is called on the UIManager object.
        tip.callWhenFinished = "onAchieveTipHideOver";
        // Four labels, group_1 to group_4 in order, the same four the table makes with Each(...,
        // 4).
        Get<PuzzleUI>().puzzleNumLabels = Enumerable.Range(1, 4).Select(i => Object(A + "PuzzleUI/group_" + i).GetComponent<UILabel>()).ToArray();
        Get<PuzzleManager>().MaxPuzzle = 4;
    }

    /// <summary>A MissionInfoUI, on the mission screen and on the run's HUD (which checks the missions as a run starts):
    /// the award board and three mission rows, each with the "acc" mark shown while it is open, its text, and the
    /// JumpMission button, which reads the row's number from its parent's name.</summary>
    static IEnumerable<string> MissionPanel(string panel)
    {
        // First come four entries for the panel and its award board, then four per mission for
        // missions 1 to 3, each mission before its own children: sixteen in all. With panel
        // ".../MissionUI/missionPanel", mission 2 yields ".../missionPanel/mission2/jumpBtn" as
        // its last entry.
        return new[] { panel + ": MissionInfoUI", panel + "/awardBoard", panel + "/awardBoard/awardIcon: UISprite", panel + "/awardBoard/awardDetail: UILabel" }
            .Concat(Enumerable.Range(1, 3).SelectMany(i => new[] { panel + "/mission" + i, panel + "/mission" + i + "/acc",
                panel + "/mission" + i + "/detail2: UISysFontLabel", panel + "/mission" + i + "/jumpBtn" }));
    }

    /// <summary>An egg of PetUI's list: the buttons that NewPetUI hears, the bar, labels and effects that it shows by
    /// the egg's state, and the question-mark egg that a tap opens JieYingUI on.</summary>
    static readonly string[] PetEggItem =
    {
        "item: PetEggUIListItem",
        "item/Hatch", "item/HatchFeed", "item/SureHatch", "item/UpGrade", "item/collectBtn",
        "item/wenhaodan: BoxCollider #PetEgg @10", "item/bar: UISprite BarManager", "item/barBack", "item/TimeShow: UILabel",
        "item/ProportionShow: UILabel", "item/fengmiguan", "item/pingguo", "item/Name: UILabel", "item/LV: UILabel",
        "-item/Sex: UISprite", "-item/Star: UISprite", "item/PropertyLabel1: UILabel", "item/PropertyLabel2: UILabel",
        "-item/feedEffect: ~feed", "-item/UpGradeEffect: ~upGrade",
    };

    /// <summary>The pet screens' values, and the egg and pet models that NetLoader loads: from Resources/PetEggs, and
    /// the same models as the server's bundles.</summary>
    static void PetValues()
    {
        PetUI petUI = Get<PetUI>();
        // Prefab builds the egg table as one asset and wires it against its own objects, so named
        // references are looked up only among item and its children.
        petUI.item = Prefab(PetEggItem);
        // Each of the four buttons gets a UIButtonMessage whose functionName is the button's own
        // name, so Hatch sends Hatch and UpGrade sends UpGrade. collectBtn gets no
        // UIButtonMessage. These components are added after Prefab has already wired the item.
        foreach (string button in new[] { "Hatch", "HatchFeed", "SureHatch", "UpGrade" })
            petUI.item.transform.Find(button).gameObject.AddComponent<UIButtonMessage>().functionName = button;
        // The node prefab has a label and a background sprite, and PetUI spaces nodes with a
        // nodeGap of 40.
        petUI.node = Prefab("node", "node/Label: UILabel", "node/backGround: UISprite");
        petUI.nodeGap = 40;
        // The UI camera is a pinhole at the anchor: the eggs stand in front of it, where it sees them.
        Object(A + "NewPetUI/itemParent").transform.localPosition = new Vector3(0, 0, 2000);
        Get<FairyUI>().DeltaMove = 100;
        FairyManager fairies = Get<FairyManager>();
        // Six transforms, jianying1 to jianying6 under petParentTrans, in the order of the table's
        // Each(..., Pets).
        fairies.jianyingPets = Enumerable.Range(1, Pets).Select(i => Object("petParentTrans/jianying" + i).transform).ToArray();
        // The pets' names, as the inspector holds them: those of the shipped pet data, decoded as PetUpdateController does.
        string pets = (string)typeof(PetUpdateController).GetMethod("decodeToJson", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Get<PetUpdateController>(), new object[] { File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "petConfig.txt")) });
        // The decoded text is split at each '\r', and every piece is parsed as JSON. Only its
        // "name" is kept, giving one PetInfo per piece. The method is bound by name through
        // reflection, so renaming decodeToJson or changing its parameters fails only when this
        // line runs.
        fairies.petInfos = pets.Split('\r').Select(line => new PetInfo { petName = LitJson.JsonMapper.ToObject(line)["name"].ToString() }).ToArray();
        // The UI stands apart from the 3D world, and only the UI camera sees it: a ray from a tap on the UI meets the UI.
        Object("UI Root").transform.position = new Vector3(0, 1000, 0);
        // In this chained assignment the value goes first to 3DUIHouse/UICamera's mask and then to
        // Main Camera's. ~(1 << 10) clears only bit 10, so layer 11, where petParentTrans and its
        // pet models sit, stays visible to both cameras.
        Object("Main Camera").GetComponent<Camera>().cullingMask = Object("3DUIHouse/UICamera").GetComponent<Camera>().cullingMask = ~(1 << 10);
        // Six pets with three models each make 18 prefabs, each registered under both a Resources
        // path and an asset bundle name.
        for (int n = 1; n <= Pets; n++)
        {
            Model("biHeDan" + n, "PetEggAniControl BoxCollider #PetEgg @10 ~Idle1 ~Idle2");
            // The same parts as the egg on the line above, plus the BreakEgg and JumpOut clips.
            Model("fenKaiDan" + n, "PetEggAniControl BoxCollider #PetEgg @10 ~Idle1 ~Idle2 ~BreakEgg ~JumpOut");
            // The pet models carry no @ word, so Make leaves them on the default layer.
            Model("pet" + n, "PetControl ~Run ~Jump ~Idle ~Show1 ~Show2 ~Float ~Roll ~Dive");
        }
    }

    /// <summary>
    /// Builds one prefab from a single entry and hands that same object to both registers.
    /// Resources.Register gets it under "PetEggs/" + name and AssetBundle.Register under the bare
    /// name, so Model("pet3", ...) registers "PetEggs/pet3" and "pet3".
    /// </summary>
    static void Model(string name, string parts)
    {
        GameObject model = Prefab(name + ": " + parts);
        Resources.Register("PetEggs/" + name, model);
        AssetBundle.Register(name, model);
    }

    /// <summary>A road of a theme, Road_theme_id, with what RoadParts (RunTables.cs) and HazardParts (EndTables.cs) lay on it.</summary>
    static GameObject Road(int theme, int id)
    {
        // Map takes the name, the theme, the id and the road's parts, with RoadParts first and
        // HazardParts after. Road(2, 5) builds "Road_2_5".
        GameObject road = Map("Road_" + theme + "_" + id, theme, id, RoadParts(theme, id).Concat(HazardParts(theme, id)).ToArray());
        // The scenery is added after Map has built the road and becomes a child of it.
        Scenery(road);
        return road;
    }

    /// <summary>The scenery beside a road, off the lanes.</summary>
    static void Scenery(GameObject road)
    {
        // Each road gets a separate scenery prefab. Prefab wires it against its own five objects
        // before it is moved under the road.
        GameObject scenery = Prefab("scenery", "scenery/tree: AniMap ~Idle", "scenery/bird: BirdControl", "scenery/flare: SlinkPlane",
            "scenery/holeCover: HoleCover Renderer BoxCollider", "scenery/water: TextureMove Renderer");
        scenery.transform.parent = road.transform;
        // The scenery sits at 40 along x and 25 along z from the road's origin, and as a local
        // position it moves with the road.
        scenery.transform.localPosition = new Vector3(40, 0, 25);
    }

    /// <summary>The effects that the game spawns: placeholders carrying the effect scripts that fit them, their
    /// particles short-lived.</summary>
    static void Effects()
    {
        PlayerControl player = Get<PlayerControl>();
        // Each effect comes from Effect, so its particles are already cut to 0.5 seconds and set
        // not to loop.
        player.awardSpark = Effect("awardSpark: ParticleSystem CFX_AutoDestructShuriken CFX_ShurikenThreadFix");
        player.accSpark = Effect("accSpark: ParticleSystem CFX3_AutoStopLoopedEffect CFX_AutoDestructShuriken");
        // Effect turned looping off for every particle system, and this line turns it back on for
        // accSpark alone, so it must come after the Effect call.
        player.accSpark.particleSystem.loop = true;
        player.CollisionSmoke = Effect("CollisionSmoke: ParticleSystem CFX_AutoDestructShuriken NcDetachObject");
        // The root carries no ParticleSystem, but Effect still shortens the one on the fire child,
        // because it searches the children too.
        player.bombSpark = Effect("bombSpark: CFX_AutodestructWhenNoChildren", "bombSpark/fire: ParticleSystem CFX_AutoDestructShuriken",
            "bombSpark/preview: NcDontActive");
        // This flash is the one PetEggParticleManager holds. Its CFX_AutoRotate gets a rotation of
        // (0, 0, 90), and its CFX_AutoDestructShuriken is set to OnlyDeactivate.
        GameObject flash = Effect("DaShanGuang: ParticleSystem CFX_AutoRotate CFX_AutoDestructShuriken OnDisableDestroy NcDisableDelayActive");
        flash.GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
        flash.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Get<PetEggParticleManager>().DaShanGuang = flash;
    }

    /// <summary>
    /// Builds the table with Prefab, then sets every ParticleSystem on the root and its children
    /// not to loop, with a duration and start lifetime of 0.5.
    /// </summary>
    static GameObject Effect(params string[] table)
    {
        GameObject effect = Prefab(table);
        foreach (ParticleSystem p in effect.GetComponentsInChildren<ParticleSystem>())
        {
            p.loop = false;
            // In this chained assignment startLifetime is set to 0.5 first, and duration then
            // takes the same value.
            p.duration = p.startLifetime = 0.5f;
        }
        return effect;
    }
}
