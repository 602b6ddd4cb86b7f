/*
 * The project's own enums that the scripts use, with only the values the scripts use.
 */

public enum GameState
{
    Start,
    Running,
    Pause,
    Resume,
    Die
}

public enum GameMode
{
    NormalRun,
    Guide,
    Fly,
    MonkeyJump,
    HighJump,
    Acc,
    BossFly,
    DriveTiger,
    SinglePlankBridge,
    Titan
}

/// <summary>
/// Props the player holds and uses (PropManager). Not the same as ItemType: the spellings differ
/// (Flyer, PlayTimeDoubleCoin, Rescusive).
/// </summary>
public enum PropType
{
    Helmet,
    Magnet,
    DoubleCoin,
    Flyer,
    Shield,
    StartFlyer,
    PlayTimeDoubleCoin,
    Rescusive
}

/// <summary>
/// Item ids, starting at 1. PlayerData.GetItemName reads ItemNames[(int)type - 1], and mission data
/// (targetId, awardType) is cast to this type, so every value up to Peach is the position of its
/// name in PlayerData.ItemNames. Ids 8, 9, 11 and 14 to 16 have names there but no value here.
/// Apple and the lottery prizes have no entry there and follow from 21. The names are used in
/// PlayerPrefs keys ("itemUsed" + type, "buyItem" + type) and are parsed back by LotteryUI, so
/// they must not be respelled.
/// </summary>
public enum ItemType
{
    Helmet = 1,              // 安全帽
    Magnet = 2,              // 吸铁石
    DoubleCoin = 3,          // 双倍金币
    FlyerItem = 4,           // 滑翔机
    Monkey = 5,              // 吉吉国王
    Coin = 6,                // 金币
    Diamond = 7,             // 钻石
    Roale = 10,              // 角色
    StartFlyer = 12,         // 火箭
    PlaytimeDoubleCoin = 13, // 双倍金币
    RescusiveProp = 17,      // 复活币
    Daijinjuan15 = 18,       // 代金券
    Melcon = 19,             // 西瓜
    Peach = 20,              // 仙桃
    Apple = 21,
    Bell = 22,
    Doll = 23,
    Fireworks = 24,
    Paotencent = 25,
    Whisky = 26
}

public enum DeadMode
{
    Hithead,
    Falloff,
    River,
    Jiazi,
    Dishu,
    Jiahuo
}

public enum PlayerState
{
    normal,
    jump
}

public enum HunterState
{
    IntoScreen,
    BackoutScreen
}

/// <summary>
/// The player's swipe input. Helmet is only a guide step (GuideUI, ShowGuide).
/// </summary>
public enum Gesture
{
    none,
    left,
    right,
    up,
    down,
    Helmet
}

public enum TurnType
{
    none,
    both,
    left,
    right
}

public enum TurnMode
{
    Straight,
    Down,
    Jump,
    Right,
    Left,
    LeftHalf,
    RightHalf
}

/// <summary>
/// PlayerControl.StartBoss casts ScriptPlayerAction.param to this type, so 0 is EnterScene and 1 is
/// BossFly.
/// </summary>
public enum BossType
{
    EnterScene,
    BossFly
}

/// <summary>
/// The six puzzles. PuzzleManager creates them as (PuzzleType)0 to 5, and PuzzleData saves each
/// one under "Puzzle" + the value's name. The code does not say which puzzle is which.
/// </summary>
public enum PuzzleType
{
    Group0,
    Group1,
    Group2,
    Group3,
    Group4,
    Group5
}

/// <summary>
/// What a ScriptPlayerAction trigger does when the player enters it.
/// </summary>
public enum PlayerAction
{
    MoveLeft,
    MoveRight,
    LockShift,
    UnlockShift,
    DeletePath,
    UnDeletePath,
    PlayAnim,
    StartBoss,
    StartGuide,
    EndGuide,
    HideGuide,
    HideStartUI,
    ShowStartUI,
    PauseGame,
    EndDriverTiger,
    LoadMap,
    AddTranslateMap
}

public enum MonkeyAction
{
    Swap
}

public enum MonkeyState
{
    Hide,
    Show
}

/// <summary>
/// The numbers are fixed: FairyInfoUI indexes its name and info arrays with the value, and
/// FairyUI_old parses "1" to "4" into it.
/// </summary>
public enum FairyMode
{
    None = 0,
    Debility = 1,
    Welfare = 2,
    Poor = 3,
    Rich = 4
}

public enum PetCostType
{
    COIN
}

/// <summary>
/// The side FairyControl moves to. BossControl and BossShanControl each have their own nested State.
/// </summary>
public enum State
{
    left,
    right
}

/// <summary>
/// AchievementManager casts the "type" number from the achievement config to this type, starting
/// at 0 like MissionType.
/// </summary>
public enum AchievementType
{
    RUN_SCORE,
    COLLECT_COIN,
    RUN_DISTANCE,
    START_GAME_COUNT,
    OWN_ROLE_COUNT,
    KICK_ANIMAL_COUNT,
    USE_ITEM_COUNT,
    DEFEAT_BOSS_COUNT
}
