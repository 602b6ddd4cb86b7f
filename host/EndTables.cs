// The end of a run and the boss: the chest's reward slots on ScoreCountUI and the tween that opens the chest once it
// has come down, the local rank's top three rows, and the two bosses with the bombs and weapons they throw.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>ItemDropMgr.OpenBox fills at most three slots: the coins and two more.</summary>
    const int Rewards = 3;

    /// <summary>The reward slots (ItemTipProperty for the tip, a picture, the amount) and the rank's three rows.</summary>
    static readonly string[] EndPanels = Enumerable.Range(1, Rewards)
        .SelectMany(i => new[] { A + "ScoreCountUI/reward_" + i + ": ItemTipProperty Renderer", A + "ScoreCountUI/reward_" + i + "/num: UILabel" })
        .Concat(Enumerable.Range(1, 3).SelectMany(i => new[] { A + "RankListUI/rank" + i, A + "RankListUI/rank" + i + "/RoleIcon: UISprite",
            A + "RankListUI/rank" + i + "/score: UILabel", A + "RankListUI/rank" + i + "/rank: UILabel" }))
        .ToArray();

    static void EndValues()
    {
        ScoreCountPanel count = Get<ScoreCountPanel>();
        count.rewards = Enumerable.Range(1, Rewards).Select(i => Object(A + "ScoreCountUI/reward_" + i)).ToArray();
        count.rewardLabels = count.rewards.Select(r => r.transform.Find("num").GetComponent<UILabel>()).ToArray();
        foreach (GameObject reward in count.rewards) reward.renderer.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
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
