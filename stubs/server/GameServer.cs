// Stand-in for the game server and the exchange-code server: answers every JsonCommon.URL_* endpoint (POSTed form,
// fields 3DES-encrypted as GlobalFunction.encrypted3Des does) with {"code": n, "value": ...} exactly as
// JsonRequestHandler/JsonData read it, and GET /exchange?codeid=CODE as MainExchange reads it. State is in memory;
// game info, notices and exchange codes come from the data folder (serverdata/ beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StubServer
{
    public class User
    {
        public string KakaoNo, Name, Device, Os, Version, Flower, Coin, Banana;
        public long TotalTime, RegDate, LastLogin;
        public long? Withdraw; // Unix seconds of the withdrawal request; null when none
    }
    public class ItemRow { public long SeqNo, RegDate, ModDate; public string KakaoNo, ItemCode, ItemName, Level1, Level2, Status; }
    public class InviteRow { public long SeqNo, InviteDate, AcceptDate; public string KakaoNo, TargetKakaoNo, Status, ItemCode; }
    public class LogRow { public long Date; public string KakaoNo, Type, Comment; }

    public class GameServer : IDisposable
    {
        // A new server user's money. UserInsert carries no money (kakaoNo, name, device, os, version only) and the
        // client takes flower/coin/banana from UserSelect, so a new user starts as Clogo.setDefaultData does: 5, 0, 0.
        public const string NewFlower = "5", NewCoin = "0", NewBanana = "0";
        const string P = "/banana/";

        public int Port { get; private set; }
        public string DataDir { get; }
        public string SecretKey { get; set; } = GameCrypto.DefaultSecretKey;
        public string TripleDesKey { get; set; } = GameCrypto.DefaultTripleDesKey;
        public Func<DateTimeOffset> Clock { get; set; } = () => DateTimeOffset.UtcNow;
        public TextWriter Log { get; set; } // request log (null = quiet)
        // InviteSelect with no rows: the client accepts 102 but then never calls its complete delegate (the friend
        // list stays empty and JsonData.inviteList null), so the stand-in answers 0 with [] unless told otherwise.
        public int EmptyInviteCode { get; set; } = 0;

        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        public readonly List<ItemRow> Items = new List<ItemRow>();
        public readonly List<InviteRow> Invites = new List<InviteRow>();
        public readonly List<Dictionary<string, string>> Purchases = new List<Dictionary<string, string>>();
        public readonly List<LogRow> Logs = new List<LogRow>();
        public readonly HashSet<string> UsedCodes = new HashSet<string>();
        public readonly object Gate = new object(); // lock this when touching the state from outside

        JsonObject gameInfo; JsonArray notices; JsonArray codes;
        HttpListener listener; Task loop; long seq;
        static readonly JsonSerializerOptions Out = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions In = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        public GameServer(int port = 0, string dataDir = null)
        {
            Port = port;
            DataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "serverdata");
        }

        public string BaseUrl => "http://127.0.0.1:" + Port;             // SERVER_URL
        public string ExchangeUrl => BaseUrl + "/exchange?codeid=";    // EXCHANGE_URL (MainExchange.url)

        public void Start()
        {
            gameInfo = (JsonObject)Load("gameinfo.json");
            notices = (JsonArray)Load("notices.json");
            codes = (JsonArray)Load("exchange.json");
            for (int attempt = 0; ; attempt++)
            {
                int port = Port;
                if (port == 0) { var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                l.Prefixes.Add("http://localhost:" + port + "/"); // same loopback socket; accepts Host: localhost
                try { l.Start(); listener = l; Port = port; break; }
                catch (HttpListenerException) when (Port == 0 && attempt < 10) { l.Close(); }
            }
            loop = Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            var l = listener; listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
            try { loop?.Wait(2000); } catch (AggregateException) { }
        }

        public void Dispose() => Stop();

        JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, name)), null, In);

        async Task AcceptLoop()
        {
            while (listener != null)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { if (listener == null) return; continue; }
                _ = Task.Run(() => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var req = ctx.Request; var res = ctx.Response;
            try
            {
                string path = req.Url.AbsolutePath;
                var form = ParseForm(req.Url.Query.TrimStart('?'));
                if (req.HasEntityBody)
                    using (var r = new StreamReader(req.InputStream, Encoding.UTF8))
                        foreach (var kv in ParseForm(r.ReadToEnd())) form[kv.Key] = kv.Value;
                JsonNode reply;
                lock (Gate) reply = path == "/exchange" ? Exchange(form.GetValueOrDefault("codeid")) : Handle(path, form);
                Log?.WriteLine(req.HttpMethod + " " + path + " -> " + (reply == null ? "404" : (reply["code"] ?? reply["results"])?.ToJsonString()));
                byte[] body = Encoding.UTF8.GetBytes(reply == null ? "not found" : reply.ToJsonString(Out));
                res.StatusCode = reply == null ? 404 : 200;
                res.ContentType = reply == null ? "text/plain" : "application/json; charset=utf-8";
                res.ContentLength64 = body.Length;
                res.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e) { Log?.WriteLine("error: " + e.Message); try { res.StatusCode = 500; } catch (Exception) { } }
            finally { try { res.Close(); } catch (Exception) { } }
        }

        // application/x-www-form-urlencoded: one layer of decoding here; the EscapeURL layer inside each
        // encrypted value is undone by GameCrypto.Decrypt.
        static Dictionary<string, string> ParseForm(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) d[GameCrypto.FormDecode(pair)] = "";
                else d[GameCrypto.FormDecode(pair.Substring(0, eq))] = GameCrypto.FormDecode(pair.Substring(eq + 1));
            }
            return d;
        }

        long Now => Clock().ToUnixTimeSeconds();
        string Enc(string v) => GameCrypto.Encrypt(v, TripleDesKey, false);
        static JsonObject Reply(int code, JsonNode value) => new JsonObject { ["code"] = code, ["value"] = value ?? new JsonObject() };

        // secKey = SHA1(fields... + SECRET_KEY) as JsonRequestHandler / AdminLog compute it ("=X" is the literal X).
        // GameInfo and CurrentNoticeList carry none; every other endpoint always sends one, so it is checked.
        static readonly Dictionary<string, string[]> SecKeyParts = new Dictionary<string, string[]>
        {
            ["user/insert"] = new[] { "kakaoNo" }, ["user/select"] = new[] { "kakaoNo" },
            ["user/updatePlayTime"] = new[] { "kakaoNo" }, ["user/initProfile"] = new[] { "kakaoNo" },
            ["user/withdraw"] = new[] { "kakaoNo" }, ["item/select"] = new[] { "kakaoNo" }, ["invite/select"] = new[] { "kakaoNo" },
            ["user/updateMoney"] = new[] { "kakaoNo", "flower", "coin", "banana" },
            ["item/insert"] = new[] { "kakaoNo", "itemCode" },
            ["item/update"] = new[] { "kakaoNo", "seqNo", "itemCode", "level1", "level2" },
            ["invite/insert"] = new[] { "kakaoNo", "targetKakaoNo", "status" },
            ["invite/update"] = new[] { "kakaoNo", "seqNo" },
            ["purchase/insert"] = new[] { "kakaoNo", "coin", "=P" },
            ["log/insert"] = new[] { "kakaoNo", "type" },
        };

        JsonObject Handle(string path, Dictionary<string, string> form)
        {
            if (path == P + "common/gameInfo") return Reply(0, gameInfo.DeepClone());
            if (path == P + "board/noticeList") return Reply(0, CurrentNotices());
            if (!path.StartsWith(P) || !SecKeyParts.TryGetValue(path.Substring(P.Length), out string[] parts)) return null;
            string action = path.Substring(P.Length);

            // Every field is encrypted except secKey; for InviteSelect only kakaoNo is (JsonRequestHandler.POST).
            // "valueisnull" (what the client sends for null/"") reads back as "", as the client's secKey saw it.
            var f = new Dictionary<string, string>();
            foreach (var kv in form)
            {
                if (kv.Key == "secKey" || (action == "invite/select" && kv.Key != "kakaoNo")) { f[kv.Key] = kv.Value; continue; }
                try { string v = GameCrypto.Decrypt(kv.Value, TripleDesKey); f[kv.Key] = v == GameCrypto.NullValue ? "" : v; }
                catch (Exception) { return Reply(100, null); } // not our encryption
            }
            string F(string k) => f.TryGetValue(k, out string v) ? v : "";
            string expected = GameCrypto.Sha1(string.Concat(parts.Select(p => p[0] == '=' ? p.Substring(1) : F(p))) + SecretKey);
            if (!f.ContainsKey("kakaoNo") || F("secKey") != expected) return Reply(100, null);

            string uid = F("kakaoNo");
            Users.TryGetValue(uid, out User u);
            switch (action)
            {
                case "user/insert":
                    if (u != null) return Reply(101, null);
                    Users[uid] = new User { KakaoNo = uid, Name = F("name"), Device = F("device"), Os = F("os"), Version = F("version"),
                        Flower = NewFlower, Coin = NewCoin, Banana = NewBanana, RegDate = Now, LastLogin = Now };
                    return Reply(0, null);
                case "log/insert":
                    Logs.Add(new LogRow { KakaoNo = uid, Type = F("type"), Comment = F("comment"), Date = Now });
                    return Reply(0, null);
                case "purchase/insert":
                    var row = new Dictionary<string, string>(f); row.Remove("secKey"); row["date"] = Now.ToString();
                    Purchases.Add(row);
                    return Reply(0, null);
            }
            if (u == null) return Reply(102, null); // no such user: the client shows Http_Error

            switch (action)
            {
                case "user/select":
                    if (F("type") == "login") { u.LastLogin = Now; if (F("device") != "") u.Device = F("device"); }
                    return Reply(0, UserJson(u));
                case "user/initProfile": // back to a new user's profile; the client cancels the withdrawal next
                    u.Flower = NewFlower; u.Coin = NewCoin; u.Banana = NewBanana; u.TotalTime = 0;
                    Items.RemoveAll(i => i.KakaoNo == uid);
                    return Reply(0, null);
                case "user/withdraw":
                    if (F("type") == "withdraw") u.Withdraw = Now;
                    else if (F("type") == "cancel") u.Withdraw = null;
                    else return Reply(100, null);
                    return Reply(0, null);
                case "user/updateMoney":
                    foreach (string k in new[] { "flower", "coin", "banana" })
                        if (F(k) != "" && !long.TryParse(F(k), out _)) return Reply(100, null);
                    if (F("flower") != "") u.Flower = F("flower");
                    if (F("coin") != "") u.Coin = F("coin");
                    if (F("banana") != "") u.Banana = F("banana");
                    return Reply(0, null);
                case "user/updatePlayTime":
                    if (!long.TryParse(F("playTime"), out long minutes)) return Reply(100, null);
                    u.TotalTime += minutes;
                    return Reply(0, null);
                case "item/insert":
                {
                    // One row per item code: inserting a code the user has revives it (a status "N" row would
                    // otherwise make Clogo's ItemInsert/ItemSelect loop endless) instead of adding a duplicate.
                    var it = Items.Find(i => i.KakaoNo == uid && i.ItemCode == F("itemCode"));
                    if (it == null) Items.Add(it = new ItemRow { SeqNo = ++seq, KakaoNo = uid, ItemCode = F("itemCode"), RegDate = Now, Status = "Y" });
                    else if (it.Status != "N") return Reply(0, null);
                    it.ItemName = F("itemName"); it.Level1 = F("level1"); it.Level2 = F("level2"); it.Status = "Y"; it.ModDate = Now;
                    return Reply(0, null);
                }
                case "item/update":
                {
                    var it = Items.Find(i => i.KakaoNo == uid && i.SeqNo.ToString() == F("seqNo"))
                          ?? Items.Find(i => i.KakaoNo == uid && i.ItemCode == F("itemCode"));
                    if (it == null) Items.Add(it = new ItemRow { SeqNo = ++seq, KakaoNo = uid, ItemCode = F("itemCode"), RegDate = Now, Status = "Y" });
                    if (F("itemName") != "") it.ItemName = F("itemName");
                    it.Level1 = F("level1"); it.Level2 = F("level2"); it.ModDate = Now;
                    if (F("status") != "") it.Status = F("status");
                    return Reply(0, null);
                }
                case "item/select":
                    return Reply(0, new JsonArray(Items.Where(i => i.KakaoNo == uid).Select(i => (JsonNode)new JsonObject
                    {
                        ["seqNo"] = i.SeqNo.ToString(), ["kakaoNo"] = Enc(i.KakaoNo), ["itemCode"] = Enc(i.ItemCode),
                        ["itemName"] = Enc(i.ItemName), ["level1"] = i.Level1, ["level2"] = i.Level2,
                        ["regDate"] = i.RegDate.ToString(), ["modDate"] = i.ModDate.ToString(), ["status"] = Enc(i.Status),
                    }).ToArray()));
                case "invite/insert":
                    Invites.Add(new InviteRow { SeqNo = ++seq, KakaoNo = uid, TargetKakaoNo = F("targetKakaoNo"), Status = F("status"),
                        ItemCode = F("itemCode"), InviteDate = Now });
                    return Reply(0, null);
                case "invite/update":
                {
                    var inv = Invites.Find(i => i.KakaoNo == uid && i.SeqNo.ToString() == F("seqNo"));
                    if (inv == null) return Reply(102, null);
                    inv.Status = F("status"); inv.AcceptDate = Now;
                    return Reply(0, null);
                }
                case "invite/select":
                {
                    // status1 picks the status; inviteCoolTime (days, from Kakao's invitation_interval) keeps only
                    // invites still within the cool time, when it is above 0.
                    long.TryParse(F("inviteCoolTime"), out long days);
                    var rows = Invites.Where(i => i.KakaoNo == uid && (F("status1") == "" || i.Status == F("status1"))
                                                  && (days <= 0 || i.InviteDate >= Now - days * 86400)).ToList();
                    if (rows.Count == 0 && EmptyInviteCode != 0) return Reply(EmptyInviteCode, new JsonArray());
                    return Reply(0, new JsonArray(rows.Select(i => (JsonNode)new JsonObject
                    {
                        ["seqNo"] = i.SeqNo.ToString(), ["kakaoNo"] = Enc(i.KakaoNo), ["targetKakaoNo"] = Enc(i.TargetKakaoNo),
                        ["status"] = i.Status, ["itemCode"] = i.ItemCode,
                        ["inviteDate"] = i.InviteDate.ToString(), ["acceptDate"] = i.AcceptDate.ToString(),
                    }).ToArray()));
                }
            }
            return null;
        }

        // JsonData.setUserInfoFromJSON: kakaoNo, name, flower, coin, banana, totalTime, device, os, version are
        // decrypted; lastLogin, withdraw, regDate are plain Unix seconds (withdraw "" when none).
        JsonObject UserJson(User u) => new JsonObject
        {
            ["kakaoNo"] = Enc(u.KakaoNo), ["name"] = Enc(u.Name), ["device"] = Enc(u.Device), ["os"] = Enc(u.Os),
            ["version"] = Enc(u.Version), ["flower"] = Enc(u.Flower), ["coin"] = Enc(u.Coin), ["banana"] = Enc(u.Banana),
            ["totalTime"] = Enc(u.TotalTime.ToString()), ["lastLogin"] = u.LastLogin.ToString(),
            ["regDate"] = u.RegDate.ToString(), ["withdraw"] = u.Withdraw?.ToString() ?? "",
        };

        // JsonData.NoticeList reads every field plain; the three dates go through long.Parse.
        JsonArray CurrentNotices()
        {
            var list = new JsonArray();
            foreach (JsonNode n in notices)
            {
                long start = Seconds(n["startDate"], false), end = Seconds(n["endDate"], true);
                if ((n["status"]?.ToString() ?? "Y") != "Y" || Now < start || Now > end) continue;
                var o = new JsonObject();
                foreach (string k in new[] { "seqNo", "title", "writerId", "writerName", "contents", "status", "file", "fileName", "link" })
                    o[k] = n[k]?.ToString() ?? "";
                o["regDate"] = Seconds(n["regDate"], false).ToString();
                o["startDate"] = start.ToString(); o["endDate"] = end.ToString();
                list.Add(o);
            }
            return list;
        }

        // A data-file date: Unix seconds, a date-time (UTC), or a bare date (endOfDay: its last second).
        static long Seconds(JsonNode n, bool endOfDay)
        {
            string s = n?.ToString() ?? "";
            if (s == "") return endOfDay ? long.MaxValue : 0;
            if (long.TryParse(s, out long v)) return v;
            var d = DateTimeOffset.Parse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
            return (endOfDay && d.TimeOfDay == TimeSpan.Zero ? d.AddDays(1).AddSeconds(-1) : d).ToUnixTimeSeconds();
        }

        // MainExchange: {"results":"0","props":{...}} for a valid code (then used up), "1" unknown, "2" used or expired.
        JsonObject Exchange(string code)
        {
            JsonNode c = codes.FirstOrDefault(x => (string)x["code"] == code);
            if (string.IsNullOrEmpty(code) || c == null) return new JsonObject { ["results"] = "1" };
            if (UsedCodes.Contains(code) || Now > Seconds(c["expires"], true)) return new JsonObject { ["results"] = "2" };
            UsedCodes.Add(code);
            var props = new JsonObject();
            foreach (string k in new[] { "strength", "dongcoin", "banana", "shield", "sprint", "addstrength", "bananacap" })
                props[k] = int.TryParse(c["props"]?[k]?.ToString(), out int v) ? v : 0;
            return new JsonObject { ["results"] = "0", ["props"] = props };
        }
    }
}
