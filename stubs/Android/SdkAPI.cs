// Stand-in for the game-center SDK's Java class com.aldenia.gamecenter.sdk.offline.api.SdkAPI: it keeps what it is
// sent (scores, logs) and what whoever runs it writes there (an activity banner, a rank reward, a package, a drop
// activity and settings) in gamecenter.json beside the PlayerPrefs file, answers each request from that through the
// callback that the request names, grants the offered package once and a claimed rank reward's game part, refuses CD
// keys, other package claims and puzzle pieces, and logs its own pages.
using System;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace AndroidStubs
{
    [JavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI")]
    public static class SdkAPI
    {
        /// <summary>This device's player id, and its channel: a neutral one (no carrier's, not 360's "0000354").</summary>
        public const string Uid = "10000001", ChannelId = "0000001";
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonSerializerOptions indented = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };

        /// <summary>The data file: {"nickname", "scores": [{"uid", "nickname", "score", "time": "yyyy-MM-dd HH:mm:ss"}],
        /// "logs": [string], "claims": [{"phone", "game"|"card"} or {"package"}], and, written by whoever runs it,
        /// "activity": {"type", "image", "value"}, "reward": {"game": {"gold", "goods"}, "card": {"rank", "msg"}},
        /// "package": {"id", "image", "sys", "data": ["2_300", ...]}, "dropid" and "param": {"car", "petConfig"}}.
        /// Every key may be missing.</summary>
        public static string DataPath { get { return Path.Combine(Application.persistentDataPath, "gamecenter.json"); } }

        static JsonObject Load() { return File.Exists(DataPath) ? JsonNode.Parse(File.ReadAllText(DataPath)).AsObject() : new JsonObject(); }

        static void Save(JsonObject data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DataPath));
            File.WriteAllText(DataPath, data.ToJsonString(indented));
        }

        static JsonArray List(JsonObject data, string key) { return data[key] as JsonArray ?? (JsonArray)(data[key] = new JsonArray()); }

        static int Int(JsonNode n) { return int.Parse(n.ToString()); }

        static JsonObject Status(int status, JsonNode data) { return new JsonObject { ["status"] = status, ["data"] = data }; }

        /// <summary>UnitySendMessage to the object that holds the game-center script, a frame later.</summary>
        static void Answer(string callback, string message)
        {
            if (string.IsNullOrEmpty(callback)) return;
            Component sdk = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<Component>().FirstOrDefault(b => b.GetType().Name == "AldeniaSDK");
            AndroidJavaClass.UnitySendMessage(sdk != null ? sdk.gameObject : AndroidJavaClass.Caller, callback, message);
        }

        static void Answer(string callback, JsonNode reply) { Answer(callback, reply.ToJsonString(plain)); }

        static void Page(string what) { Debug.Log("SdkAPI page: " + what); }

        public static void initAPIT(AndroidJavaObject activity, int appId, int gameId, int type, string extra)
        {
            Debug.Log("SdkAPI init: app " + appId + ", game " + gameId);
        }

        public static string getUid() { return Uid; }

        public static string getChannelId() { return ChannelId; }

        /// <summary>Log switches: all five kinds of log are on, as it keeps every log.</summary>
        public static void getLogInitT(string callback) { Answer(callback, Status(1, new JsonArray(1, 1, 1, 1, 1))); }

        public static void addRechargeLogT(string log, string extra)
        {
            JsonObject data = Load();
            List(data, "logs").Add(log);
            Save(data);
        }

        public static void updateNickNameT(string nickname, string extra)
        {
            JsonObject data = Load();
            data["nickname"] = nickname;
            Save(data);
        }

        public static void addRankDataT(string json, string extra)
        {
            JsonObject data = Load(), sent = JsonNode.Parse(json).AsObject();
            string nickname = (string)sent["nickbname"];
            List(data, "scores").Add(new JsonObject
            {
                ["uid"] = Uid,
                ["nickname"] = string.IsNullOrEmpty(nickname) ? (string)data["nickname"] ?? Uid : nickname,
                ["score"] = Int(sent["score"]),
                ["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            });
            Save(data);
        }

        /// <summary>The rank of a week-long period (type "0" this week from Monday, "1" the week before): each player's
        /// best score in it, highest first, this player's own row (false if none), the seconds left and the reward.</summary>
        public static void getAddRankT(string type, string callback)
        {
            JsonObject data = Load();
            DateTime now = DateTime.Now, start = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            if (type == "1") start = start.AddDays(-7);
            DateTime end = start.AddDays(7);
            var rows = List(data, "scores").Select(s => new { uid = (string)s["uid"], nickname = (string)s["nickname"], score = Int(s["score"]),
                    time = DateTime.TryParse((string)s["time"], out DateTime t) ? t : now })
                .Where(s => s.time >= start && s.time < end)
                .GroupBy(s => s.uid).Select(g => g.OrderByDescending(s => s.score).First())
                .OrderByDescending(s => s.score).ToList();
            int mine = rows.FindIndex(s => s.uid == Uid);
            JsonNode myrank = mine < 0 ? JsonValue.Create(false) : new JsonObject
            {
                ["score"] = rows[mine].score.ToString(), ["nickname"] = rows[mine].nickname, ["rank"] = mine + 1, ["time"] = rows[mine].time.ToString("yyyyMMdd")
            };
            Answer(callback, Status(1, new JsonObject
            {
                ["time"] = (int)Math.Max(0, (end - now).TotalSeconds),
                ["count"] = rows.Count,
                ["myrank"] = myrank,
                ["rank"] = new JsonArray(rows.Select((s, i) => (JsonNode)new JsonObject { ["score"] = s.score, ["uid"] = s.uid, ["nickname"] = s.nickname, ["rank"] = i + 1 }).ToArray()),
                ["reward"] = data["reward"]?.DeepClone()
            }));
        }

        /// <summary>"P%_D": the share of kept scores below score, and how far it is below the best one.</summary>
        public static void getRateT(string score, string callback)
        {
            int mine = int.Parse(score);
            int[] all = List(Load(), "scores").Select(s => Int(s["score"])).ToArray();
            int percent = all.Length == 0 ? 100 : 100 * all.Count(s => s < mine) / all.Length;
            Answer(callback, percent + "%_" + Math.Max(0, all.DefaultIfEmpty(0).Max() - mine));
        }

        /// <summary>A rank reward claim: with a phone the real prize ("card"), without one the game prize ("game").
        /// The claim is recorded and the part leaves the offer; the game part's gold and goods are granted through the
        /// game's own callbacks (AddDidmond, AddItem).</summary>
        public static string putMyReward(string phone)
        {
            JsonObject data = Load();
            string part = string.IsNullOrEmpty(phone) ? "game" : "card";
            if (!(data["reward"] is JsonObject reward) || reward[part] == null) return Status(0, null).ToJsonString(plain);
            JsonNode prize = reward[part];
            reward.Remove(part);
            if (reward["game"] == null && reward["card"] == null) data.Remove("reward");
            List(data, "claims").Add(new JsonObject { ["phone"] = phone, [part] = prize });
            Save(data);
            if (part == "game" && prize["gold"] != null) Answer("AddDidmond", prize["gold"].ToString());
            if (part == "game" && !string.IsNullOrEmpty(prize["goods"]?.ToString())) Answer("AddItem", prize["goods"].ToString());
            return Status(1, new JsonObject { [part] = prize.DeepClone() }).ToJsonString(plain);
        }

        static JsonObject Activity()
        {
            JsonNode activity = Load()["activity"];
            return activity is JsonObject ? Status(1, activity.DeepClone()) : Status(0, null);
        }

        public static void getActionDataT(string callback) { Answer(callback, Activity()); }

        public static string getActionData() { return Activity().ToJsonString(plain); }

        /// <summary>The package on offer (none: "data" false), the drop activity (none: 0) and the settings (none: false).</summary>
        public static void getPacksListT(string callback)
        {
            JsonObject data = Load();
            Answer(callback, new JsonObject { ["status"] = 1, ["dropid"] = data["dropid"]?.DeepClone() ?? 0, ["param"] = data["param"]?.DeepClone() ?? false,
                ["data"] = data["package"]?.DeepClone() ?? JsonValue.Create(false) });
        }

        /// <summary>The coupon exchange: this player's id; no exchange on offer.</summary>
        public static void rechargeGoodsT(string phone, string extra, string callback)
        {
            Answer(callback, Status(1, new JsonObject { ["uid"] = Uid, ["des"] = "", ["isshow"] = "0" }));
        }

        public static string getRecharge() { return Status(0, new JsonArray()).ToJsonString(plain); }

        /// <summary>A package claim: the offered package's goods, once for this player; any other claim is refused.</summary>
        public static void getPacksT(string packageId, string callback)
        {
            JsonObject data = Load();
            JsonArray claims = List(data, "claims");
            if (!(data["package"] is JsonObject package) || package["id"]?.ToString() != packageId || !(package["data"] is JsonArray goods)
                || claims.Any(c => c["package"]?.ToString() == packageId))
            {
                Answer(callback, Status(0, new JsonArray()));
                return;
            }
            claims.Add(new JsonObject { ["package"] = packageId });
            Save(data);
            Answer(callback, Status(1, goods.DeepClone()));
        }

        public static void getCDKeyT(string key, string callback) { Answer(callback, Status(0, new JsonArray())); }

        public static string getCDKey(string key) { return Status(0, new JsonArray()).ToJsonString(plain); }

        public static void getPuzzlePiecesT(string callback) { Answer(callback, Status(0, 0)); }

        public static void openCenter(string key, string param) { Page("game center " + key + " " + param); }

        public static void showKefu() { Page("customer service"); }

        public static void showBearRecharge(string data) { Page("bear house " + data); }

        public static void showMyDaiJinJuan(string data) { Page("my coupons " + data); }

        public static void oldRank(string tickets, string param) { Page("old rank " + tickets + " " + param); }

        public static void closeCurrentDialog() { Page("close dialog"); }

        public static void showBearActivityPage() { Page("activity details"); }

        public static void showBearAction(string dropId, string count) { Page("drop activity " + dropId + ": " + count); }

        public static void doShare(int type, string info) { Page("share " + type + " " + info); }

        public static void updateNickName() { Page("nickname"); }
    }
}
