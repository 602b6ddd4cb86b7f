// The hazards that the roads carry beside the pick-ups, the end of a run and the boss: the walls, trip and deadly
// kinds in the lanes that the pick-ups leave free, the boss starts, the chest's reward slots on ScoreCountUI and the
// tween that opens the chest once it has come down, the local rank's top three rows, and the two bosses with the bombs
// and weapons they throw.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>ItemDropMgr.OpenBox fills at most three slots: the coins and two more.</summary>
    const int Rewards = 3;

    /// <summary>The reward slots (ItemTipProperty for the tip, a picture, the amount) and the rank's three rows.</summary>
    static readonly string[] EndPanels = new[] { A + "RescurrectionUI/score: UILabel", A + "DropBoxUI/awardInfo: UILabel" }.Concat(Enumerable.Range(1, Rewards)
        .SelectMany(i => new[] { A + "ScoreCountUI/reward_" + i + ": ItemTipProperty Renderer", A + "ScoreCountUI/reward_" + i + "/num: UILabel" }))
        .Concat(Enumerable.Range(1, 3).SelectMany(i => new[] { A + "RankListUI/rank" + i, A + "RankListUI/rank" + i + "/RoleIcon: UISprite",
            A + "RankListUI/rank" + i + "/score: UILabel", A + "RankListUI/rank" + i + "/rank: UILabel" }))
        .ToArray();

    /// <summary>A solid block in a lane: the runner's controller bumps into it.</summary>
    static readonly Vector3 Block = new Vector3(10, 10, 4);

    /// <summary>The hazards and boss starts, in the lanes that the pick-ups leave free. Road 2's left lane: the trip
    /// that brings the hunter, two walls (a pass-through trigger while the runner is invincible) and a car that comes
    /// down the lane as the runner nears. Roads 1 and 3 (theme 1): the other deadly kinds in the right lane. Road 33:
    /// hazards that move as the runner nears, in the right lane, and the obstacles and BossFly's start in the left one;
    /// roads 4 and 16 after it are the long boss roads. Each road of theme 2 starts BossShan in its left lane.</summary>
    static Part[] HazardParts(int theme, int id)
    {
        switch (theme * 100 + id)
        {
            case 102:
                return new[]
                {
                    new Part(-1, 20, "trip: TripObstacle BoxCollider") { Y = 0 },
                    Obstacle(-1, 60, "wall60: ObstacleTrigger BoxCollider #Dead_zhuangtou"),
                    Obstacle(-1, 100, "wall100: ObstacleTrigger BoxCollider #Dead_zhuangtou"),
                    new Part(-1, 250, "car", "car/body: CarControl ObstacleTrigger BoxCollider #Dead_zhuangtou")
                    {
                        Set = g => { Collider(g.transform.Find("body").gameObject, Block, 0, true); g.GetComponentInChildren<CarControl>().distance = 100; },
                    },
                };
            case 101:
            case 103:
                return new[]
                {
                    Obstacle(1, 40, "river: BoxCollider #Dead_river"),
                    Obstacle(1, 80, "jiazi: JiaziControl BoxCollider #Dead_jiazi ~Idle ~Active"),
                    Obstacle(1, 120, "dishu: DishuControl BoxCollider #Dead_dishu ~Idle ~Up", g =>
                    {
                        DishuControl mole = g.GetComponent<DishuControl>();
                        mole.ani = g.animation;
                        mole.ani1 = "Idle";
                        mole.ani2 = "Up";
                    }),
                    new Part(1, 160, "xiahua: BoxCollider #Dead_xiahua") { Y = 0, Size = Block },
                    Obstacle(1, 200, "DeadFall: BoxCollider #Dead"),
                };
            case 133:
                return new[]
                {
                    Obstacle(1, 60, "bus: BusControl BoxCollider #Dead_zhuangtou ~Idle"),
                    Obstacle(1, 120, "stone: ItemControl ObstacleTrigger BoxCollider #Dead_zhuangtou", g => g.transform.localRotation = Quaternion.Euler(0, 180, 0)),
                    Obstacle(1, 180, "log: MoveObstacle ObstacleTrigger BoxCollider #Dead_zhuangtou", g => g.GetComponent<MoveObstacle>().speed = -20),
                }.Concat(Obstacles()).ToArray();
            case 104:
            case 116:
                return new[] { Start("ChangeMap"), Coins(0, 20, 700, 20) };
            default:
                return theme == 2 ? new[] { BossStart(-1, 30) } : new Part[0];
        }
    }

    /// <summary>Road 33's left lane, beside its pick-ups: the obstacles that move or play as the runner nears, each
    /// hurting on contact (or a pass-through trigger while the runner is invincible, as its code decides), the clamp,
    /// and the start of BossFly. The fight goes on over roads 4 and 16, which follow 33 unless a flyer swaps them: the
    /// long boss roads, entered through ChangeMap, with a line of coins and nothing that changes the mode, long enough
    /// that the weapons the boss throws some 400 ahead are reached before their road is taken away.</summary>
    static Part[] Obstacles()
    {
        return new[]
        {
            Mover(40, "gunmuLog: GunMuControll BoxCollider #Dead_zhuangtou", null, "gunmuLog/gunmu: ~Idle"),
            Mover(65, "gunshiStone: GunshiControl BoxCollider #Dead_zhuangtou", null, "gunshiStone/gunshi: ~Idle"),
            Mover(90, "cart: MoveObstacleCtrol BoxCollider #Dead_zhuangtou", null),
            Mover(115, "barrel: MutongCtrol CharacterController #Dead_zhuangtou", g =>
            {
                CharacterController body = g.GetComponent<CharacterController>();
                body.height = 6;
                body.radius = 3;
                body.center = new Vector3(0, 3, 0);
            }, "barrel/gunshi: ~Idle"),
            Mover(140, "tigerA: TigerControl PhysicControl Rigidbody BoxCollider #Dead_zhuangtou", null, "tigerA/tiger"),
            Mover(165, "tigerB: TigerControl1 Rigidbody BoxCollider #Dead_zhuangtou", null, "tigerB/tiger: ~Idle"),
            Mover(190, "dozer: TuitujiControl BoxCollider #Dead_zhuangtou", null, "dozer/gunmu: ~Idle"),
            Mover(215, "cart2: ZaocancheControl BoxCollider #Dead_zhuangtou", null),
            new Part(-1, 240, "swing: AnimObstacleControl BoxCollider #Dead_zhuangtou", "swing/ani: ~Idle") { Y = 0, Size = Block, Solid = true },
            new Part(-1, 265, "bar: DownDeadTrigger BoxCollider #Dead_xiahua") { Y = 0, Size = Block },
            Obstacle(-1, 290, "clamp: JiaziControl JiaziItem BoxCollider #Dead_jiazi ~Idle ~Active"),
            BossStart(-1, 310),
        };
    }

    static Part Obstacle(float lane, float z, string entry, System.Action<GameObject> set = null)
    {
        return new Part(lane, z, entry) { Y = 0, Size = Block, Solid = true, Set = set };
    }

    /// <summary>A ScriptPlayerAction StartBoss across one lane: BossManager sends the boss of the theme on.</summary>
    static Part BossStart(float lane, float z)
    {
        return new Part(lane, z, "StartBoss" + z + ": ScriptPlayerAction BoxCollider")
        {
            Y = 0, Size = new Vector3(Lane, 400, 4),
            Set = g => { g.GetComponent<ScriptPlayerAction>().action = PlayerAction.StartBoss; g.GetComponent<ScriptPlayerAction>().param = (int)BossType.BossFly; },
        };
    }

    static void EndValues()
    {
        // The hunter's model faces back along its z: it comes in from behind the runner and goes back out.
        Object("Player/hunter").transform.localRotation = Quaternion.Euler(0, 180, 0);
        ScoreCountPanel count = Get<ScoreCountPanel>();
        count.rewards = Enumerable.Range(1, Rewards).Select(i => Object(A + "ScoreCountUI/reward_" + i)).ToArray();
        count.rewardLabels = count.rewards.Select(r => r.transform.Find("num").GetComponent<UILabel>()).ToArray();
        // The chest drops in from above; when it is down, the panel opens it.
        TweenPosition drop = Object(A + "ScoreCountUI/goldBox").GetComponent<TweenPosition>();
        drop.from = new Vector3(0, 400, 0);
        drop.eventReceiver = count.gameObject;
        drop.callWhenFinished = "onBoxDownAnimOver";
        Bosses();
    }

    /// <summary>The bosses: BossFly (theme 1) flies high with the runner, drops bombs that roll back along the runner's
    /// lane and throws weapons that, once the runner meets them, fly back to its BossFly-tagged body; BossShan (theme
    /// 2) throws rolling logs. The bombs are solid (the runner's controller hits them), the weapons triggers.</summary>
    static void Bosses()
    {
        BossManager bosses = Get<BossManager>();
        // The run's camera sees wide: BossFly's bombs drop from high above the road ahead, where they are on screen.
        Object("Main Camera").GetComponent<Camera>().fieldOfView = 80;
        bosses.BossFly = Prefab("BossFly: BossControl BoxCollider #BossFly", "BossFly/boss: ~FlyIdle ~LeftBomb ~RightBomb ~DoubleBomb", "BossFly/flyer: ~FallOff");
        bosses.BossFly.GetComponent<BoxCollider>().size = new Vector3(20, 20, 20);
        BossControl fly = bosses.BossFly.GetComponent<BossControl>();
        fly.bomb = Prefab("bomb: BossBombControl Rigidbody BoxCollider #Dead_bomb", "bomb/ani: ~Show ~Move");
        Collider(fly.bomb, new Vector3(6, 6, 6), 0, true);
        fly.weapon = Prefab("weapon: WeaponMove Rigidbody", "weapon/axe: WeaponControl BoxCollider");
        Collider(fly.weapon.transform.Find("axe").gameObject, new Vector3(6, 6, 6), 0, false);
        fly.weapon.GetComponentInChildren<WeaponControl>().HitFire = Effect("HitFire: ParticleSystem CFX_AutoDestructShuriken");

        bosses.BossShan = Prefab("BossShan: BossShanControl", "BossShan/boss: ~LeftBomb ~RightBomb");
        GameObject log = Prefab("log: Bomb2Control Rigidbody BoxCollider #Dead_bomb", "log/gunmu: ~Idle");
        Collider(log, new Vector3(6, 6, 6), 0, true);
        bosses.BossShan.GetComponent<BossShanControl>().bomb = log;
    }
}
