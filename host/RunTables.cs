// The run's prefabs and values: the runner, its roles, flyers and tiger, the intro's start scene, and the roads that
// MapManager and AssetManager stream, built by a few functions from what each road carries (a Part: a thing laid at
// a lane and a distance). Roads are blank but for the structure the code reads: a MapNode with its Start and End
// points, the RoadStart trigger that asks for the next road, and ObjectUtil's coin splines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The lanes' spacing (PlayerControl.MaxShift): RandomObstacle lays things 15 apart, ObjectUtil's
    /// shiftWidth is 15.</summary>
    const float Lane = 15;
    /// <summary>A wall of trigger across the road's lanes, tall enough to catch a flying runner.</summary>
    static readonly Vector3 Gate = new Vector3(4 * Lane, 400, 4);

    /// <summary>The clips that ModelControl, PlayerControl and StartPlayerCtrl play on a role.</summary>
    const string RoleClips = "~Run ~Run_turnround ~Run_makeface ~HitAss ~Jump ~Jump_rotate ~JumpInSky ~Slide ~Fly ~Fly2 ~Fly3 " +
        "~Coast ~Swim ~JumpWater ~JumpFly ~EndFly ~EndFly3 ~DriveTiger ~HitLeftWall ~HitRightWall ~JumpLeft ~JumpRight ~Kick " +
        "~Titan ~MonkeyHang ~Acc ~HighJump ~EndHighJump ~WalkSlow ~DieHithead ~DieFalloff ~SinkintuHole ~FallInRiver ~DieJiazi";

    /// <summary>A thing laid on a road: its table entries (paths under the road; the first is the thing itself), set
    /// at a lane and a distance along the road (End: the farthest it reaches), at height Y. Its BoxCollider spans from
    /// the ground to Size.y: a trigger, unless Solid (an obstacle that the runner's controller bumps into). Set gives
    /// its inspector values.</summary>
    sealed class Part
    {
        public readonly float Lane, Z;
        public readonly string[] Table;
        public float Y = 2, End;
        public bool Solid;
        public Vector3 Size = new Vector3(6, 6, 4);
        public Action<GameObject> Set;

        public Part(float lane, float z, params string[] table) { Lane = lane; Z = End = z; Table = table; }

        public string Path { get { return Table[0].Split(':')[0].Trim().TrimStart('-'); } }
    }

    /// <summary>What the roads carry. The pick-ups lie on the roads that every run of theme 1 takes first (MapRandom
    /// starts with road 2, then 1 or 3, then 33). On 33 the flyer swaps the next road (past 3) for road 1, and LoadMap
    /// asks for theme 2, which follows that road. The others carry a line of coins.</summary>
    static Part[] RoadParts(int theme, int id)
    {
        switch (theme * 100 + id)
        {
            case 102:
                return new[]
                {
                    Pickup(15, "doubleCoin: DoubleCoinItem", g => g.GetComponent<DoubleCoinItem>().isRandom = false),
                    Coins(0, 25, 65, 5),
                    Pickup(70, "lottery: LotteryItem"),
                    Pickup(80, "puzzle: PuzzleItem"),
                    new Part(0, 90, Songshu),
                    Pickup(100, "acc: AccItem"),
                    new Part(0, 150, "highJump: HighJumpItem BoxCollider", "highJump/mogu: ~Shake"),
                    Pickup(200, "magnet: MagnetItem", g => g.GetComponent<MagnetItem>().isRandom = false),
                    Coins(1, 210, 260, 5),
                };
            case 101:
            case 103:
                return new[]
                {
                    Pickup(20, "flyItem: FlyItem"),
                    Pickup(120, "tiger: TigerDriveItem"),
                    Action(170, PlayerAction.EndDriverTiger),
                    Coins(0, 180, 220, 5),
                }.Concat(LeftLane()).ToArray();
            case 133:
                return new[]
                {
                    Action(5, PlayerAction.LoadMap, 2),
                    Pickup(20, "monkeyStart: StartMonkeyJump"),
                    new Part(0, 26, "monkeyJump: MonkeyJump BoxCollider", "monkeyJump/monkey: ~Ready ~Idle ~Swap", "monkeyJump/monkey/monkeyHand")
                        { Y = 0, Size = Gate, Set = g => g.transform.Find("monkey").localPosition = new Vector3(0, 40, 0) },
                    Pickup(100, "flyer: FlyerItem", g => g.GetComponent<FlyerItem>().isRandom = false),
                    Pickup(230, "titan: TitanItem"),
                };
            default:
                return new[] { Coins(0, 10, 50, 5) };
        }
    }

    /// <summary>The left lane of roads 1 and 3: a marker (ReachItem 1, "Pass marker 1") and a pit's avoid mark, a monkey
    /// that walks up and is kicked away, two obstacles to slide under, a bend along which StartSpline steers the runner
    /// (the camera drawn back) until EndSpline, with a bar over it that only a slide passes, and a plank bridge walked
    /// slowly (ChangeGameMode in and out) whose ends ResetBridgeNode sets.</summary>
    static Part[] LeftLane()
    {
        return new[]
        {
            Left(10, "marker: ReachItem", g => g.GetComponent<ReachItem>().itemId = 1),
            Left(20, "avoid: AvoidObstacle", g => g.GetComponent<AvoidObstacle>().obstacleId = 1),
            Mover(40, "walker: MonkeyWalkControl BoxCollider", g =>
            {
                g.collider.isTrigger = true;
                g.GetComponent<MonkeyWalkControl>().inScreen = false;
                g.GetComponent<MonkeyWalkControl>().monkeyPrefab = Prefab("monkey: ~HitBack ~KickAway");
            }, "walker/ani: ~Walk"),
            new Part(-1, 60, "bar60: SlideItem BoxCollider #Dead_zhuangtou"),
            Mover(95, "twoMonkey: TwoMonkeyControl BoxCollider #Dead_zhuangtou", null),
            new Part(0, 110, "splineCtrl: SplineController", "splineCtrl/a", "splineCtrl/b", "splineCtrl/c", "splineCtrl/d", "bendCoins: CreateCoins")
            {
                Y = 0, End = 170,
                Set = g =>
                {
                    g.GetComponent<SplineController>().Duration = 5;
                    for (int i = 0; i < 4; i++) g.transform.GetChild(i).localPosition = new Vector3(i == 1 ? 8 : 0, 0, new[] { 0, 15, 30, 60 }[i]);
                    CreateCoins coins = g.transform.parent.Find("bendCoins").GetComponent<CreateCoins>();
                    coins.isSplined = true;
                    coins.CoinNums = 5;
                    coins.splineControllers = new[] { g.GetComponent<SplineController>() };
                },
            },
            Left(110, "bendIn: StartSpline ChangeCameraAttri", g => g.GetComponent<ChangeCameraAttri>().disMulti = g.GetComponent<ChangeCameraAttri>().heightMulti = 1.5f, true),
            new Part(-1, 150, "bar150: SlideItem BoxCollider") { Set = g => g.GetComponent<SlideItem>().isSpline = true },
            Left(168, "bendEnd: SplineEnd"),
            Left(172, "bendOut: EndSpline ChangeCameraAttri", g => g.GetComponent<ChangeCameraAttri>().disMulti = g.GetComponent<ChangeCameraAttri>().heightMulti = 1, true),
            Left(182, "bridgeIn: ChangeGameMode", g => g.GetComponent<ChangeGameMode>().mode = GameMode.SinglePlankBridge),
            new Part(-1, 184, "bridge: ResetBridgeNode", "bridge/start1", "bridge/start2", "bridge/startPos1", "bridge/startPos2")
            {
                Y = 0, End = 190,
                Set = g =>
                {
                    g.transform.Find("startPos1").localPosition = new Vector3(0, 0, -2);
                    g.transform.Find("startPos2").localPosition = new Vector3(0, 0, 6);
                },
            },
            Left(190, "bridgeOut: ChangeGameMode", g => g.GetComponent<ChangeGameMode>().mode = GameMode.NormalRun),
        };
    }

    /// <summary>A trigger over the left lane. Centred: it stands on the road's centre line, from where it aligns the
    /// runner, its box over the left lane.</summary>
    static Part Left(float z, string entry, Action<GameObject> set = null, bool centred = false)
    {
        return new Part(centred ? 0 : -1, z, entry + " BoxCollider")
        {
            Y = 0, Size = new Vector3(Lane, 400, 4),
            Set = g => { if (centred) g.GetComponent<BoxCollider>().center += new Vector3(-Lane, 0, 0); set?.Invoke(g); },
        };
    }

    /// <summary>A solid thing in the left lane that comes down it at 5 a second once the runner is 40 from it: turned to
    /// face back along the road unless its code moves it backward itself.</summary>
    static Part Mover(float z, string entry, Action<GameObject> set, params string[] children)
    {
        return new Part(-1, z, new[] { entry }.Concat(children).ToArray())
        {
            Y = 0, Size = Block, Solid = true,
            Set = g =>
            {
                foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
                {
                    script.GetType().GetField("distance")?.SetValue(script, 40);
                    script.GetType().GetField("speed")?.SetValue(script, 5f);
                    if (!(script is TwoMonkeyControl || script is ZaocancheControl)) g.transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                set?.Invoke(g);
            },
        };
    }

    /// <summary>A road's Start trigger carrying another script than RoadStart.</summary>
    static Part Start(string script) { return new Part(0, 0, "Start: " + script + " BoxCollider") { Y = 0, Size = Gate }; }

    /// <summary>A kicked animal: the runner kicks it away (KickFlyaway) for 100 points.</summary>
    static readonly string[] Songshu = { "songshu: SongshukickCtrol BoxCollider", "songshu/ani: ~Idle ~Run" };

    /// <summary>A pick-up in the middle lane.</summary>
    static Part Pickup(float z, string entry, Action<GameObject> set = null) { return new Part(0, z, entry + " BoxCollider") { Set = set }; }

    /// <summary>A ScriptPlayerAction across the road.</summary>
    static Part Action(float z, PlayerAction action, int param = 0)
    {
        return new Part(0, z, action.ToString() + z + ": ScriptPlayerAction BoxCollider")
        {
            Y = 0, Size = Gate,
            Set = g => { g.GetComponent<ScriptPlayerAction>().action = action; g.GetComponent<ScriptPlayerAction>().param = param; },
        };
    }

    /// <summary>A guide hint across the road: ShowGuide shows the gesture, which clears it.</summary>
    static Part Hint(float z, Gesture gesture)
    {
        return new Part(0, z, "hint" + gesture + z + ": ShowGuide BoxCollider") { Y = 0, Size = Gate, Set = g => g.GetComponent<ShowGuide>().gestrue = gesture };
    }

    /// <summary>A line of coins along a lane: a spline under ObjectUtil's "coin", one coin a second of its Duration.</summary>
    static Part Coins(float lane, float from, float to, int count)
    {
        string line = "coin/" + lane + "_" + from;
        return new Part(lane, from, line + ": SplineController", line + "/from", line + "/to")
        {
            End = to,
            Set = g =>
            {
                g.GetComponent<SplineController>().Duration = count;
                g.transform.Find("to").localPosition = new Vector3(0, 0, to - from);
            },
        };
    }

    /// <summary>A map named name_theme_id: its MapNode, the Start trigger (RoadStart, unless a part lays another) and
    /// the End point past the last part, ObjectUtil with its coin lines, and the parts.</summary>
    static GameObject Map(string name, int theme, int id, params Part[] parts)
    {
        var table = new List<string> { name + ": MapNode ObjectUtil", name + "/End", name + "/coin" };
        if (!parts.Any(p => p.Path == "Start")) table.Insert(1, name + "/Start: RoadStart BoxCollider");
        table.AddRange(parts.SelectMany(p => p.Table).Select(entry => entry.StartsWith("-") ? "-" + name + "/" + entry.Substring(1) : name + "/" + entry));
        GameObject map = Prefab(table.ToArray());
        map.GetComponent<MapNode>().ThemeID = theme;
        map.GetComponent<MapNode>().ID = id;
        map.transform.Find("End").localPosition = new Vector3(0, 0, Math.Max(60, parts.Select(p => p.End + 20).DefaultIfEmpty(0).Max()));
        Collider(map.transform.Find("Start").gameObject, Gate, 0, false);
        foreach (Part part in parts) Lay(map, part);
        return map;
    }

    static void Lay(GameObject map, Part part)
    {
        GameObject thing = map.transform.Find(part.Path).gameObject;
        thing.transform.localPosition = new Vector3(part.Lane * Lane, part.Y, part.Z);
        if (thing.GetComponent<BoxCollider>() != null) Collider(thing, part.Size, part.Y, part.Solid);
        part.Set?.Invoke(thing);
    }

    /// <summary>A box collider standing on the ground, for a thing at height y.</summary>
    static void Collider(GameObject thing, Vector3 size, float y, bool solid)
    {
        BoxCollider box = thing.GetComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, size.y / 2 - y, 0);
        box.isTrigger = !solid;
    }

    /// <summary>The run's values: the runner (a controller standing on its feet, its head at 5.8 where the sparks
    /// show), its roles, flyers and tiger, the start scene, the coin, puzzle and kicked-animal prefabs, and the guide,
    /// boss and translate roads.</summary>
    static void RunValues()
    {
        PlayerControl player = Get<PlayerControl>();
        player.MaxShift = Lane;
        CharacterController body = player.GetComponent<CharacterController>();
        body.height = 6;
        body.radius = 1;
        body.center = new Vector3(0, 3, 0);
        player.flyerPrefab = Prefab("flyerPrefab: FlyerControl ~Fly ~FallOff", "flyerPrefab/body", "flyerPrefab/body/bashou001");
        player.flyerPrefab2 = Prefab("flyerPrefab2", "flyerPrefab2/yun_01");
        player.flyerPrefab3 = Prefab("flyerPrefab3", "flyerPrefab3/body", "flyerPrefab3/body/bashou");
        player.Bullet = Prefab("Bullet: FlyBullet");
        Get<CameraTarget>().player = player.transform;
        player.TigerPrefab = Prefab("TigerPrefab", "TigerPrefab/Bip001", "TigerPrefab/Bip001/Bip001 Head");
        Get<RoleManager>().roles = Enumerable.Range(1, Roles).Select(i => Prefab("role" + i + ": " + RoleClips, "role" + i + "/body: SkinnedMeshRenderer")).ToArray();

        AssetManager assets = Get<AssetManager>();
        assets.PropCoin = Prefab("coin: Coins BoxCollider", "coin/xigua1_2", "coin/xigua1_4");
        assets.PropCoin.GetComponent<Coins>().coinValue = 1;
        // The magnet draws coins to 10 ahead of the runner and 5 up: they are taken from there.
        assets.PropCoin.GetComponent<BoxCollider>().size = new Vector3(6, 10, 20);
        assets.puzzlePrefab = Prefab("puzzle: PuzzleItem BoxCollider");
        Collider(assets.puzzlePrefab, new Vector3(6, 6, 4), 0, false);
        assets.GuideMapList = new[]
        {
            Map("Guide_1_1", 1, 1, Hint(10, Gesture.left), Hint(30, Gesture.right), Hint(50, Gesture.up), Hint(70, Gesture.down),
                Hint(90, Gesture.Helmet), Action(110, PlayerAction.EndGuide)),
        };
        assets.TranslateMapList = Enumerable.Range(1, 3).Select(t => Map("Translate_" + t + "_1", t, 1, Start("SplineStart"))).ToArray();
        assets.SceneTranslateList = Enumerable.Range(1, 3).Select(t => Map("SceneTranslate_" + t + "_1", t, 1, Action(30, PlayerAction.LoadMap, t % 3 + 1))).ToArray();
        assets.BossMapList = new[] { Map("BossStart_1_1", 1, 1), Map("Boss_1_2", 1, 2) };

        MapManager maps = Get<MapManager>();
        maps.startScene = StartScene();
        GameObject kicked = Prefab(Songshu);
        Collider(kicked, new Vector3(6, 6, 4), 0, false);
        maps.KickItems = new[] { kicked };
        // The puzzle piece flies from where the code puts it back to the box.
        Object(A + "GameRunUI/puzzle").transform.localPosition = new Vector3(59.97519f, -31.19247f, 0);
    }

    /// <summary>The intro (MapManager.startScene): a map with StartScene, the scene camera, the splines that the role,
    /// xiongEr and guangTouQiang run in the three lanes, and the trigger that shows StartGameUI once the run is on.</summary>
    static GameObject StartScene()
    {
        var table = new List<string> { "startScene: MapNode StartScene", "startScene/Start", "startScene/End", "-startScene/sceneCamera",
            "startScene/xiongEr: StartPlayerCtrl ~Bear2Run", "startScene/guangTouQiang: StartPlayerCtrl ~Run ~Start" };
        string[] splines = { "spline", "spline2", "spline3" };
        foreach (string s in splines) table.AddRange(new[] { "startScene/" + s + ": SplineController", "startScene/" + s + "/from", "startScene/" + s + "/to" });
        Part showStartUI = Action(10, PlayerAction.ShowStartUI);
        table.Add("startScene/" + showStartUI.Table[0]);
        GameObject scene = Prefab(table.ToArray());
        scene.transform.Find("End").localPosition = new Vector3(0, 0, 30);
        for (int i = 0; i < 3; i++)
        {
            Transform spline = scene.transform.Find(splines[i]);
            spline.Find("from").localPosition = new Vector3((i - 1) * Lane, 0, -30);
            spline.Find("to").localPosition = new Vector3((i - 1) * Lane, 0, 30);
        }
        scene.transform.Find("xiongEr").GetComponent<StartPlayerCtrl>().isXiongEr = true;
        scene.transform.Find("guangTouQiang").GetComponent<StartPlayerCtrl>().isGuangTou = true;
        Lay(scene, showStartUI);
        return scene;
    }
}
