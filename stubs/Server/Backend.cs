// Stand-in for the game's web back end (application/*.php), the SMS gateway (/public/sms/send)
// and the payment page (cointest.php). Minimal HTTP/1.1 on a TcpListener; also accepts proxy-style requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

#pragma warning disable CS0649 // model fields are filled from seed.json

namespace Server
{
    internal class Settings
    {
        public List<string> PayoutLabels = new List<string>();
        public int Ads, MinCoinOut, MinBuy, BotDf2 = 1, BotDf4 = 1, FreeBonus, Version = 1;
        public string BuyButton = "";
    }

    internal class Tournament
    {
        public string Id, Name, LastJoin, Prize, Start, End, Details, Type;
        public int Matches, Players, Fee;
    }

    internal class Link { public string Url, Caption; }
    internal class Game { public int Players, Result; public string Amount, Date; }
    internal class Buy { public string Amount, Status, Date; }
    internal class CoinOut { public string Amount, Date; public int Status; }
    internal class Join { public string TournamentId; public int Score; public Dictionary<int, int> MatchScores = new Dictionary<int, int>(); }

    internal class User
    {
        public string Id, Name, Phone, Email, Password, ReferralCode, Msg = "", ReferredBy = "";
        public int Bonus, Special, Coupon, Status = 1, ReferralStatus;
        public List<Game> Games = new List<Game>();
        public List<Buy> Buys = new List<Buy>();
        public List<CoinOut> CoinOuts = new List<CoinOut>();
        public List<Join> Joins = new List<Join>();
    }

    internal class Seed
    {
        public Settings Settings = new Settings();
        public List<Tournament> Tournaments = new List<Tournament>();
        public List<Link> Groups = new List<Link>();
        public List<string> Notifications = new List<string>();
        public List<User> Users = new List<User>();
    }

    public static class Backend
    {
        static readonly object Gate = new object();
        static readonly List<string> sms = new List<string>();
        static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        static readonly Random rng = new Random();
        static Seed db;
        static TcpListener listener;

        public static int Port => int.TryParse(Environment.GetEnvironmentVariable("BACKEND_PORT"), out int p) ? p : 8088;

        public static List<string> SmsLog { get { lock (sms) return new List<string>(sms); } }

        public static void Start(int port)
        {
            lock (Gate)
            {
                if (listener != null) return;
                var opts = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
                db = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), opts);
                var l = new TcpListener(IPAddress.Loopback, port);
                l.Start();
                listener = l;
            }
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient c = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(c));
                }
            });
        }

        // ---- HTTP ----

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream s = client.GetStream();
                    var head = new List<byte>();
                    int b;
                    while ((b = s.ReadByte()) >= 0)
                    {
                        head.Add((byte)b);
                        int n = head.Count;
                        if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') break;
                    }
                    string[] lines = Encoding.UTF8.GetString(head.ToArray()).Split("\r\n");
                    string reqLine = lines[0];
                    int sp1 = reqLine.IndexOf(' '), sp2 = reqLine.LastIndexOf(' ');
                    if (sp1 < 0) return;
                    string target = sp2 > sp1 ? reqLine.Substring(sp1 + 1, sp2 - sp1 - 1) : reqLine.Substring(sp1 + 1);
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string h in lines.Skip(1))
                    {
                        int c = h.IndexOf(':');
                        if (c > 0) headers[h.Substring(0, c).Trim()] = h.Substring(c + 1).Trim();
                    }
                    if (headers.TryGetValue("Expect", out string ex) && ex.Contains("100-continue"))
                        s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    // Only Content-Length sets the body size here. A body sent with chunked
                    // Transfer-Encoding is not decoded and reads as empty, although an HTTP/1.1
                    // server must accept chunked bodies. A Content-Length that is not a number
                    // throws FormatException, which neither catch below handles, so the connection
                    // closes with no reply.
                    int len = headers.TryGetValue("Content-Length", out string cl) ? int.Parse(cl) : 0;
                    var body = new byte[len];
                    for (int got = 0, r; got < len; got += r)
                        if ((r = s.Read(body, got, len - got)) <= 0) break;

                    int scheme = target.IndexOf("://");
                    if (scheme >= 0)
                    {
                        int slash = target.IndexOf('/', scheme + 3);
                        target = slash < 0 ? "/" : target.Substring(slash);
                    }
                    int q = target.IndexOf('?');
                    string path = q < 0 ? target : target.Substring(0, q);
                    string query = q < 0 ? "" : target.Substring(q + 1);
                    var form = ParseForm(query);
                    foreach (var kv in ParseForm(Encoding.UTF8.GetString(body))) form[kv.Key] = kv.Value;

                    (int status, string type, string text) = Dispatch(path, form);
                    byte[] payload = Encoding.UTF8.GetBytes(text);
                    string reason = status == 200 ? "OK" : "Not Found";
                    // Each reply carries Connection: close, and the socket is disposed after a
                    // single request. A client that reuses the connection for a second request
                    // gets no answer.
                    string resp = $"HTTP/1.1 {status} {reason}\r\nContent-Type: {type}; charset=utf-8\r\nContent-Length: {payload.Length}\r\nConnection: close\r\n\r\n";
                    s.Write(Encoding.ASCII.GetBytes(resp));
                    s.Write(payload);
                    s.Flush();
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        static Dictionary<string, string> ParseForm(string text)
        {
            var d = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int e = pair.IndexOf('=');
                string k = WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e));
                d[k] = e < 0 ? "" : WebUtility.UrlDecode(pair.Substring(e + 1));
            }
            return d;
        }

        static (int, string, string) Dispatch(string path, Dictionary<string, string> f)
        {
            if (path == "/public/sms/send")
            {
                // No message reaches a phone. The text is only printed and kept for SmsLog, and
                // the call answers OK whatever numbers it is given.
                string line = $"SMS to {Get(f, "numbers")}: {Get(f, "message")}";
                Console.WriteLine(line);
                lock (sms) sms.Add(line);
                return (200, "text/plain", "OK");
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (name == "cointest.php")
                return (200, "text/html", CoinTest(f));
            string reply;
            lock (Gate) reply = Handle(name, f);
            return reply == null ? (404, "text/plain", "Not Found") : (200, "text/plain", reply);
        }

        // ---- reply helpers ----

        static string Get(Dictionary<string, string> f, string k) => f.TryGetValue(k, out string v) ? v : "";
        static int Int(Dictionary<string, string> f, string k) => int.TryParse(Get(f, k).Trim(), out int v) ? v : 0;
        static string Clean(object v) => (v?.ToString() ?? "").Replace("*", "").Replace("|", "");
        static string Rec(params object[] fields) => string.Join("|", fields.Select(Clean));
        static string Star(string v) => "X*" + v;
        static string Colon(string v) => "X:" + v;
        static string List(IEnumerable<string> items, string empty)
        {
            var l = items.ToList();
            return "X*" + (l.Count == 0 ? empty : string.Join("*", l));
        }
        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        static DateTime Day(string s) =>
            DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : DateTime.MinValue;

        static User ById(string id) => db.Users.FirstOrDefault(u => u.Id == id);
        static User ByPhone(string phone) => db.Users.FirstOrDefault(u => u.Phone == phone);
        static User ByCode(string code) => db.Users.FirstOrDefault(u => string.Equals(u.ReferralCode, code, StringComparison.OrdinalIgnoreCase));
        static User Auth(Dictionary<string, string> f)
        {
            User u = ByPhone(Get(f, "phone"));
            return u != null && u.Password == Get(f, "password") ? u : null;
        }
        static Tournament Tour(string id) => db.Tournaments.FirstOrDefault(t => t.Id == id);
        static Join Joined(User u, string tid) => u?.Joins.FirstOrDefault(j => j.TournamentId == tid);

        static string LoginRec(User u) =>
            Rec(u.Id, u.Name, u.Phone, u.Email, u.ReferralCode, u.Bonus, u.Special, u.Password, u.Msg, u.Status, u.Coupon);

        static string TourRec(Tournament t)
        {
            int joined = db.Users.Count(u => Joined(u, t.Id) != null);
            int progress = t.Players > 0 ? Math.Min(100, joined * 100 / t.Players) : 0;
            return Rec(t.Id, t.Name, t.Matches, t.Players, t.Fee, t.LastJoin, t.Prize, t.Start, t.End, t.Details, t.Type, progress);
        }

        static string NewCode()
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            string code;
            do code = "R" + new string(Enumerable.Range(0, 5).Select(_ => chars[rng.Next(chars.Length)]).ToArray());
            while (ByCode(code) != null);
            return code;
        }

        // ---- endpoints ----

        static string Handle(string name, Dictionary<string, string> f)
        {
            Settings st = db.Settings;
            User u;
            switch (name)
            {
                case "login.php":
                    u = Auth(f);
                    return Star(u == null ? "0" : LoginRec(u));

                case "login_with_email.php":
                    u = db.Users.FirstOrDefault(x => x.Email != "" && string.Equals(x.Email, Get(f, "phone"), StringComparison.OrdinalIgnoreCase));
                    return Star(u == null || u.Password != Get(f, "password") ? "0" : LoginRec(u));

                case "coin_chk.php":
                    u = Auth(f);
                    return Star(u == null ? "0" : LoginRec(u) + "|" + Clean(u.Coupon));

                case "set_token.php":
                {
                    u = Auth(f);
                    if (u == null) return Star("0");
                    string token = Guid.NewGuid().ToString("N");
                    tokens[u.Phone] = token;
                    return Star(Rec(u.Id, u.Name, u.Phone, u.Email, u.ReferralCode, u.Bonus, u.Special, u.Password, u.Status, u.Msg, token));
                }

                case "token.php":
                    return Star(tokens.TryGetValue(Get(f, "phone"), out string latest) && latest != Get(f, "token") ? "0" : "1");

                case "user_insert.php":
                {
                    string phone = Get(f, "phone"), email = Get(f, "email"), code = Get(f, "referral_code").Trim();
                    if (Get(f, "user_id") == "" || phone == "" || Get(f, "password") == "") return Colon("1");
                    if (ByPhone(phone) != null || ById(Get(f, "user_id")) != null) return Colon("0");
                    if (email != "" && db.Users.Any(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase))) return Colon("3");
                    if (code != "" && ByCode(code) == null) return Colon("4");
                    db.Users.Add(new User
                    {
                        Id = Get(f, "user_id"), Name = Get(f, "username"), Phone = phone, Email = email, Password = Get(f, "password"),
                        ReferralCode = NewCode(), Bonus = Int(f, "bonus_coin"), Special = Int(f, "special_coin"),
                        ReferredBy = code == "" ? "" : ByCode(code).ReferralCode,
                    });
                    return Colon("2");
                }

                case "update_user.php":
                {
                    u = Auth(f);
                    if (u == null || Get(f, "username") == "") return Colon("0");
                    string email = Get(f, "email");
                    if (email != "" && db.Users.Any(x => x != u && string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase))) return Colon("0");
                    u.Name = Get(f, "username");
                    u.Email = email;
                    return Colon("1");
                }

                case "mobile_number.php":
                    return Star(ByPhone(Get(f, "phone")) == null ? "0" : "1");

                case "mobile_number_update.php":
                    u = ByPhone(Get(f, "phone"));
                    if (u == null || Get(f, "password") == "") return Star("0");
                    u.Password = Get(f, "password");
                    return Star("1");

                case "msg_feedback.php":
                    if (Get(f, "msg") == "" || (Get(f, "phone") == "" && Get(f, "email") == "")) return Star("0");
                    Console.WriteLine($"Feedback from {Get(f, "phone")} {Get(f, "email")}: {Get(f, "msg")}");
                    return Star("1");

                case "referral_insert.php":
                {
                    u = ById(Get(f, "user_id"));
                    User owner = ByCode(Get(f, "referral_code").Trim());
                    if (owner == null) return Colon("2");
                    if (u == null || owner == u || u.ReferredBy != "") return Colon("0");
                    u.ReferredBy = owner.ReferralCode;
                    u.ReferralStatus = Int(f, "referral_status");
                    return Colon("1");
                }

                case "rf_his_own.php":
                    u = ById(Get(f, "user_id"));
                    return Star(u == null || u.ReferredBy == "" ? "2" : Clean(u.ReferralStatus));

                case "rf_his_other.php":
                {
                    string code = Get(f, "referral_code");
                    return List(db.Users.Where(x => x.ReferredBy != "" && string.Equals(x.ReferredBy, code, StringComparison.OrdinalIgnoreCase))
                        .Select(x => Clean(x.ReferralStatus)), "2");
                }

                case "game_setting.php":
                {
                    var labels = Enumerable.Range(0, 7).Select(i => i < st.PayoutLabels.Count ? st.PayoutLabels[i] : "").ToList();
                    return Star(Rec(labels.Cast<object>().Concat(new object[] { st.Ads, st.BuyButton }).ToArray()));
                }

                case "bot_df.php":
                    return Star(Rec(st.BotDf2, st.FreeBonus, "", st.MinCoinOut, st.MinBuy, st.BotDf4));

                case "versiondata.php":
                    return Star(Clean(st.Version));

                case "whatsapp.php":
                    return List(db.Groups.Select(w => Rec(w.Url, w.Caption)), "0");

                case "n_his.php":
                    return List(db.Notifications.Select(Clean), "0");

                case "gs_2.php":
                case "gs_4.php":
                {
                    int players = name == "gs_2.php" ? 2 : 4;
                    u = ById(Get(f, "user_id"));
                    return List((u?.Games ?? new List<Game>()).Where(g => g.Players == players).Select(g => Rec(g.Result, g.Amount, g.Date)), "0");
                }

                case "winmatchlist.php":
                    u = ById(Get(f, "user_id"));
                    return Star(u == null ? "0|0" : Rec(u.Games.Count, u.Games.Count(g => g.Result == 1)));

                case "buy_coin_his.php":
                    u = ByPhone(Get(f, "phone"));
                    return List((u?.Buys ?? new List<Buy>()).Select(x => Rec(x.Amount, x.Status, x.Date)), "0");

                case "coin_out_his.php":
                    u = ById(Get(f, "user_id"));
                    return List((u?.CoinOuts ?? new List<CoinOut>()).Select(x => Rec(x.Amount, x.Status, x.Date)), "0");

                case "with.php":
                {
                    u = ById(Get(f, "user_id"));
                    int amount = Int(f, "wx_value");
                    if (u == null || amount <= 0 || amount < st.MinCoinOut || amount > u.Special) return Star("2");
                    u.Special -= amount;
                    u.CoinOuts.Add(new CoinOut { Amount = amount.ToString(), Status = 0, Date = Now() });
                    return Star("1");
                }

                case "act_tournament.php":
                    return List(db.Tournaments.Where(t => Day(t.LastJoin) >= DateTime.Today).Take(100).Select(TourRec), "0");

                case "joined_tounament.php":
                {
                    u = ById(Get(f, "user_id"));
                    var rows = new List<string>();
                    foreach (Join j in u?.Joins ?? new List<Join>())
                    {
                        Tournament t = Tour(j.TournamentId);
                        if (t == null) continue;
                        int state = DateTime.Now < Day(t.Start) ? 0
                            : DateTime.Today > Day(t.End) || j.MatchScores.Count >= t.Matches ? 2 : 1;
                        rows.Add(TourRec(t) + "|" + state);
                    }
                    return List(rows.Take(100), "0");
                }

                case "join_chk.php":
                    return Star(Joined(ById(Get(f, "user_id")), Get(f, "tournament_id")) != null ? "0" : "1");

                case "joinned_insert.php":
                {
                    u = ById(Get(f, "user_id"));
                    Tournament t = Tour(Get(f, "tournament_id"));
                    if (u == null || t == null || Joined(u, t.Id) != null || !int.TryParse(Get(f, "update_coin"), out int coins) || coins < 0)
                        return Colon("0");
                    u.Joins.Add(new Join { TournamentId = t.Id });
                    u.Bonus = coins;
                    return Colon("1");
                }

                case "update_score.php":
                {
                    Join j = Joined(ById(Get(f, "user_id")), Get(f, "tournament_id"));
                    if (j == null) return Colon("0");
                    int match = Int(f, "match_no");
                    if (match > 0) j.MatchScores[match] = Int(f, "L_score");
                    j.Score = Int(f, "score");
                    return Colon("1");
                }

                case "t_player_d.php":
                {
                    Join j = Joined(ById(Get(f, "user_id")), Get(f, "tournament_id"));
                    Tournament t = Tour(Get(f, "tournament_id"));
                    if (j == null || t == null) return Star("0");
                    int next = (j.MatchScores.Count == 0 ? 0 : j.MatchScores.Keys.Max()) + 1;
                    return Star(Rec(j.Score, next <= Math.Min(10, t.Matches) ? 11 - next : 0));
                }

                case "player_match_d.php":
                {
                    Join j = Joined(ById(Get(f, "user_id")), Get(f, "tournament_id"));
                    if (j == null) return Star("x");
                    return List(j.MatchScores.OrderBy(kv => kv.Key).Select(kv => Rec(kv.Value, kv.Key)), Rec(0, 0));
                }

                case "score_t.php":
                {
                    string tid = Get(f, "tournament_id"), me = Get(f, "user_id");
                    var ranked = db.Users.Select(x => (user: x, join: Joined(x, tid))).Where(p => p.join != null)
                        .OrderByDescending(p => p.join.Score).ThenBy(p => p.user.Name)
                        .Select((p, i) => (p.user.Id, row: Rec(p.user.Name, i + 1, p.join.Score))).ToList();
                    return List(ranked.Where(p => p.Id == me).Concat(ranked.Where(p => p.Id != me)).Select(p => p.row), "x");
                }
            }
            return null;
        }

        static string CoinTest(Dictionary<string, string> f)
        {
            string amount = WebUtility.HtmlEncode(Get(f, "cc")), who = WebUtility.HtmlEncode(Get(f, "name"));
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Payment</title></head><body>"
                + $"<h1>Payment not completed</h1><p>The payment of {amount} coins for {who} was not made. No coins were added.</p>"
                + "</body></html>";
        }
    }
}
