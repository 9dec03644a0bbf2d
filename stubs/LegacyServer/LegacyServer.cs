// Stand-in of the legacy game server that the legacy framework's ConnectionManager and ResourceManager call
// (http://app.racing-game.example/dx/… and Property.URL_RESOURCE_FILELIST http://app.game.example/resource/<device>/list.php).
// It listens on 127.0.0.1 at a free port and answers from what was sent to it and from the game's default data
// (the tree's Resources/Texts). A score is accepted only when its crypt_score decrypts to it (the game's Crypt
// algorithm, repeated here so that the server stays apart from the game). Register the hosts in
// UnityEngine.Engine.HostRedirects with the base URL that Start() returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace LegacyServer
{
    public class LegacyGameServer : IDisposable
    {
        /// <summary>The hosts that the scripts name; redirect each to BaseUrl.</summary>
        public static readonly string[] Hosts = { "app.racing-game.example", "app.game.example" };
        /// <summary>What ResourceManager sends as Basic authorization.</summary>
        public const string ResourceCredentials = "resource:RESOURCE_PASSWORD";

        public class User { public string Id; public string Name; }
        public class Score { public string UserId; public int Value; public DateTime Time; }
        public class Info { public string Id; public string Japanese; public string English; public string Chinese; public bool UpdateFlag; }

        readonly object sync = new object();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, List<Score>> scores = new Dictionary<string, List<Score>>();
        readonly List<string> requests = new List<string>();
        readonly string textsFolder;
        HttpListener listener;
        Thread thread;

        /// <summary>The notice that /dx/information/ hands out (none when null).</summary>
        public Info Information { get; set; }
        /// <summary>The downloadable resources that list.php names (name, uri, version).</summary>
        public List<(string name, string uri, int version)> ResourceFiles { get; } = new List<(string, string, int)>();
        /// <summary>Logs sent to /dx/record/, by user id.</summary>
        public Dictionary<string, string> Logs { get; } = new Dictionary<string, string>();
        public string BaseUrl { get; private set; }

        /// <param name="projectRoot">The folder that holds Assembly-CSharp.csproj (found upward from here when null).</param>
        public LegacyGameServer(string projectRoot = null)
        {
            projectRoot = projectRoot ?? FindProjectRoot();
            textsFolder = Path.Combine(projectRoot, "002_Assets", "src", "Assets", "Resources", "Texts");
        }

        static string FindProjectRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Starts listening on 127.0.0.1 at a free port; returns the base URL ("http://127.0.0.1:port").</summary>
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "LegacyGameServer" };
            thread.Start();
            return BaseUrl;
        }

        public void Dispose()
        {
            try { listener?.Stop(); listener?.Close(); } catch (ObjectDisposedException) { }
            listener = null;
        }

        /// <summary>The requests received so far ("METHOD /path"), oldest first.</summary>
        public IReadOnlyList<string> Requests { get { lock (sync) return requests.ToList(); } }
        public User FindUser(string id) { lock (sync) return users.TryGetValue(id ?? "", out var u) ? u : null; }
        /// <summary>The best score of each user in a grand prix, best first.</summary>
        public IReadOnlyList<Score> Ranking(string grandPrixId) { lock (sync) return Sorted(grandPrixId); }

        void Loop()
        {
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, ex.Message); }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            if (!path.EndsWith("/") && !path.EndsWith(".php")) path += "/";
            var form = ParseForm(req);
            lock (sync) requests.Add(req.HttpMethod + " " + req.Url.PathAndQuery);

            if (path.StartsWith("/resource/") && path.EndsWith("/list.php")) { ResourceList(ctx); return; }
            if (!path.StartsWith("/dx/")) { Reply(ctx, 404, "not found"); return; }
            string api = path.Substring(4);
            lock (sync)
            {
                switch (api)
                {
                    case "id/": Reply(ctx, 200, MakeId(Field(form, "name"))); return;
                    case "name/": Reply(ctx, 200, SetName(Field(form, "id"), Field(form, "name"))); return;
                    case "score/": Reply(ctx, 200, SendScore(form)); return;
                    case "ranking/global/": Reply(ctx, 200, GlobalRanking(Field(form, "id") ?? req.QueryString["id"], Field(form, "grandprix_id"))); return;
                    case "information/": Reply(ctx, 200, InformationText(Field(form, "info_id"))); return;
                    case "worldtourdataver2/": Reply(ctx, 200, DefaultText(req.QueryString["lite"] == "on" ? "LiteWorldTourData" : "DefaultWorldTourData")); return;
                    case "grandprixdataver2/": Reply(ctx, 200, DefaultText("DefaultGrandPrixData")); return;
                    case "friendbattledataver1/": Reply(ctx, 200, DefaultText("DefaultFriendBattleData")); return;
                    case "interstitialad/":
                    case "interstitialadios/": Reply(ctx, 200, DefaultText("DefaultInterstitialAdTimesData")); return;
                    case "insentive/": Reply(ctx, 200, "0"); return;
                    case "stageunlockitem/": Reply(ctx, 200, "{\"stageunlock\":0}"); return;
                    case "record/":
                        if (FindUserLocked(Field(form, "id")) == null) { Reply(ctx, 200, "invalidID"); return; }
                        Logs[Field(form, "id")] = Field(form, "logs") ?? "";
                        Reply(ctx, 200, "OK"); return;
                }
            }
            Reply(ctx, 404, "not found");
        }

        // ---------------------------------------------------------------- the calls

        string MakeId(string name)
        {
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            var bytes = new byte[40];
            System.Security.Cryptography.RandomNumberGenerator.Fill(bytes);
            string id = new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
            users[id] = new User { Id = id, Name = name ?? "" };
            return id;
        }

        User FindUserLocked(string id) { return users.TryGetValue(id ?? "", out var u) ? u : null; }

        string SetName(string id, string name)
        {
            var user = FindUserLocked(id);
            if (user == null) return "invalidID";
            user.Name = name ?? "";
            return "OK";
        }

        /// <summary>Keeps the user's best score of the grand prix and answers the user's rank; "invalidID" for an
        /// unknown user, "invalidScore" when crypt_score is not the score encrypted.</summary>
        string SendScore(Dictionary<string, string> form)
        {
            var user = FindUserLocked(Field(form, "id"));
            if (user == null) return "invalidID";
            string gp = Field(form, "grandprix_id") ?? "";
            if (!int.TryParse(Field(form, "score"), out int value) || Decrypt(Field(form, "crypt_score") ?? "") != value.ToString())
                return "invalidScore";
            if (!scores.TryGetValue(gp, out var list)) scores[gp] = list = new List<Score>();
            var mine = list.FirstOrDefault(s => s.UserId == user.Id);
            if (mine == null) list.Add(new Score { UserId = user.Id, Value = value, Time = DateTime.Now });
            else if (value > mine.Value) { mine.Value = value; mine.Time = DateTime.Now; }
            return RankOf(gp, user.Id).ToString();
        }

        List<Score> Sorted(string gp)
        {
            return scores.TryGetValue(gp ?? "", out var list) ? list.OrderByDescending(s => s.Value).ThenBy(s => s.Time).ToList() : new List<Score>();
        }

        int RankOf(string gp, string userId)
        {
            var sorted = Sorted(gp);
            int i = sorted.FindIndex(s => s.UserId == userId);
            return i < 0 ? 0 : i + 1;
        }

        /// <summary>The requester's own line first (number 0 when unranked), then the top 100 (NetworkRankingList's form).</summary>
        string GlobalRanking(string id, string gp)
        {
            var rows = new List<Dictionary<string, object>>();
            var user = FindUserLocked(id);
            var sorted = Sorted(gp);
            var mine = user == null ? null : sorted.FirstOrDefault(s => s.UserId == user.Id);
            rows.Add(Row(mine == null ? 0 : RankOf(gp, user.Id), user == null ? "" : user.Name, mine?.Value ?? 0, mine?.Time));
            for (int i = 0; i < sorted.Count && i < 100; i++)
                rows.Add(Row(i + 1, FindUserLocked(sorted[i].UserId)?.Name ?? "", sorted[i].Value, sorted[i].Time));
            return JsonSerializer.Serialize(rows);
        }

        static Dictionary<string, object> Row(int number, string name, int score, DateTime? time)
        {
            return new Dictionary<string, object>
            {
                ["number"] = number, ["user_name"] = name, ["score"] = score,
                ["hiscoreDateTime"] = time.HasValue ? time.Value.ToString("yyyy-MM-dd HH:mm:ss") : "0000-00-00 00:00:00",
                ["facebook_id"] = "", ["twitter_screen_name"] = "",
            };
        }

        /// <summary>The notice when the client has not seen it yet (its info_id differs); empty otherwise.</summary>
        string InformationText(string seenId)
        {
            var info = Information;
            if (info == null || info.Id == seenId) return "";
            return JsonSerializer.Serialize(new Dictionary<string, string>
            {
                ["info_id"] = info.Id, ["info_text"] = info.Japanese ?? "", ["info_text_English"] = info.English ?? "",
                ["info_text_Chinese"] = info.Chinese ?? "", ["update_flag"] = info.UpdateFlag ? "1" : "0",
            });
        }

        string DefaultText(string name)
        {
            var file = Directory.Exists(textsFolder) ? Directory.GetFiles(textsFolder, name + ".*").FirstOrDefault() : null;
            return file == null ? "" : File.ReadAllText(file);
        }

        void ResourceList(HttpListenerContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            string expected = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(ResourceCredentials));
            if (auth != expected) { Reply(ctx, 401, "unauthorized"); return; }
            List<(string name, string uri, int version)> files;
            lock (sync) files = ResourceFiles.ToList();
            var results = files.Select(f => new Dictionary<string, object> { ["name"] = f.name, ["uri"] = f.uri, ["version"] = f.version }).ToList();
            Reply(ctx, 200, JsonSerializer.Serialize(new Dictionary<string, object> { ["results"] = results }));
        }

        // ---------------------------------------------------------------- the game's Crypt, repeated

        const string CryptKey = "CharisoDX-score";

        static byte[] Xor(byte[] data)
        {
            byte[] key = Encoding.ASCII.GetBytes(CryptKey);
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++) result[i] = (byte)(data[i] ^ key[i % key.Length] ^ (byte)(i * 31));
            return result;
        }

        public static string Encrypt(string text) { return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text))); }

        public static string Decrypt(string text)
        {
            try { return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text))); }
            catch (FormatException) { return ""; }
        }

        // ---------------------------------------------------------------- HTTP

        static string Field(Dictionary<string, string> form, string name) { return form.TryGetValue(name, out var v) ? v : null; }

        static Dictionary<string, string> ParseForm(HttpListenerRequest req)
        {
            var form = new Dictionary<string, string>();
            if (!req.HasEntityBody) return form;
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string k = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                string v = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                form[k] = v;
            }
            return form;
        }

        static void Reply(HttpListenerContext ctx, int status, string text)
        {
            try
            {
                var bytes = Encoding.UTF8.GetBytes(text ?? "");
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }
    }
}
