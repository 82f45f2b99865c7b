// Stand-in for the game's backend: the taobao time API (api.m.taobao.com), the hero/* save and
// ranking API (api.example), and the CDK and ad config JSON files (cdk-config.example,
// config.example). Listens on 127.0.0.1 only; the game's UnityWebRequest stand-in sends its
// outside requests here when GAME_SERVER_URL points at it.
//
// Start: dotnet run --project stubs/GameServer -- [PORT]   (or env PORT; default 5080; 0 picks a free port)
// Env:   GAME_SERVER_DATA      folder for users.json (default: a fresh temp folder per run)
//        TIME_OFFSET_SECONDS   shifts the time the time API reports (default 0)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Program
    {
        static UserStore store;
        static long timeOffsetSeconds;
        static string filesDir;

        public static int Main(string[] args)
        {
            int port = 5080;
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PORT");
            if (!string.IsNullOrWhiteSpace(portText) && (!int.TryParse(portText, out port) || port < 0 || port > 65535))
            {
                Console.Error.WriteLine("bad port: " + portText);
                return 2;
            }
            if (port == 0) port = FreePort();

            string offsetText = Environment.GetEnvironmentVariable("TIME_OFFSET_SECONDS");
            if (!string.IsNullOrWhiteSpace(offsetText) && !long.TryParse(offsetText, out timeOffsetSeconds))
            {
                Console.Error.WriteLine("bad TIME_OFFSET_SECONDS: " + offsetText);
                return 2;
            }

            string dataDir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (string.IsNullOrWhiteSpace(dataDir)) dataDir = Directory.CreateTempSubdirectory("game-server-").FullName;
            Directory.CreateDirectory(dataDir);
            store = new UserStore(Path.Combine(dataDir, "users.json"));
            filesDir = AppContext.BaseDirectory;

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try { listener.Start(); }
            catch (HttpListenerException ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Console.Error.WriteLine("data: " + dataDir);
            Console.WriteLine("listening on http://127.0.0.1:" + port);
            Console.Out.Flush();

            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { break; }
                catch (ObjectDisposedException) { break; }
                Task.Run(() => Handle(context));
            }
            return 0;
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static long NowMs()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + timeOffsetSeconds * 1000;
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            int status;
            string body;
            try
            {
                (status, body) = Route(request, path);
            }
            catch (Exception ex)
            {
                status = 500;
                body = Envelope(500, "server error: " + ex.Message, null);
            }
            Console.Error.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception ex) { Console.Error.WriteLine("write failed: " + ex.Message); }
        }

        static (int, string) Route(HttpListenerRequest request, string path)
        {
            string method = request.HttpMethod.ToUpperInvariant();
            bool isPost = method == "POST";
            switch (path.ToLowerInvariant())
            {
                case "/rest/api3.do":
                    return TimeApi(request.QueryString["api"]);
                case "/hero/login":
                    return isPost ? Login(ReadJson(request)) : MethodNotAllowed();
                case "/hero/getgamedata":
                    return isPost ? GetGameData(ReadJson(request)) : MethodNotAllowed();
                case "/hero/rankinglist":
                    return isPost ? RankingList(ReadJson(request)) : MethodNotAllowed();
                case "/admin/timeoffset":
                    return TimeOffset(method, request);
            }
            // Config files (CdkJsonV2.json, AdConfigJson.json) served from the program's folder.
            string name = path.TrimStart('/');
            if ((method == "GET" || method == "HEAD") && name.EndsWith(".json", StringComparison.OrdinalIgnoreCase)
                && name.IndexOfAny(new[] { '/', '\\' }) < 0 && !name.StartsWith("."))
            {
                string file = Path.Combine(filesDir, name);
                if (File.Exists(file)) return (200, File.ReadAllText(file));
            }
            return (404, Envelope(404, "not found: " + path, null));
        }

        static (int, string) MethodNotAllowed() { return (405, Envelope(405, "use POST", null)); }

        // ---- time API, in the shape of mtop.common.getTimestamp (data.t: Unix milliseconds as a string) ----

        static (int, string) TimeApi(string api)
        {
            if (api != "mtop.common.getTimestamp")
            {
                var fail = new JsonObject { ["api"] = api, ["v"] = "*", ["ret"] = new JsonArray("FAIL_SYS_API_NOT_FOUNDED::请求API不存在"), ["data"] = new JsonObject() };
                return (400, fail.ToJsonString());
            }
            var ok = new JsonObject
            {
                ["api"] = "mtop.common.getTimestamp",
                ["v"] = "*",
                ["ret"] = new JsonArray("SUCCESS::接口调用成功"),
                ["data"] = new JsonObject { ["t"] = NowMs().ToString() },
            };
            return (200, ok.ToJsonString(Options));
        }

        /// <summary>GET gives the offset; POST with the number of seconds as the body sets it.</summary>
        static (int, string) TimeOffset(string method, HttpListenerRequest request)
        {
            if (method == "POST" || method == "PUT")
            {
                string text = ReadText(request).Trim();
                if (!long.TryParse(text, out long seconds)) return (400, Envelope(400, "body must be a whole number of seconds", null));
                timeOffsetSeconds = seconds;
            }
            var data = new JsonObject { ["offsetSeconds"] = timeOffsetSeconds, ["t"] = NowMs() };
            return (200, Envelope(200, "success", data));
        }

        // ---- hero/* : the save and ranking API ----

        /// <summary>Body: UploadUserInfo {userInfo:{openid,name,...}, gameInfo:{checkpoint, gameData}}.</summary>
        static (int, string) Login(JsonNode body)
        {
            JsonObject userInfo = Get(body, "userInfo") as JsonObject;
            JsonObject gameInfo = Get(body, "gameInfo") as JsonObject;
            string openid = Text(Get(userInfo, "openid"));
            if (string.IsNullOrEmpty(openid)) return (400, Envelope(400, "userInfo.openid is required", null));
            if (gameInfo == null) return (400, Envelope(400, "gameInfo is required", null));
            int checkpoint = Int(Get(gameInfo, "checkpoint"));
            string gameData = Text(Get(gameInfo, "gameData"));
            store.Put(openid, (JsonObject)userInfo.DeepClone(), checkpoint, gameData, NowMs());
            return (200, Envelope(200, "success", null));
        }

        /// <summary>Body: UserRequest {openid}. Answers GameInfoRepose: data = {checkpoint, gameData}.</summary>
        static (int, string) GetGameData(JsonNode body)
        {
            string openid = Text(Get(body, "openid"));
            if (string.IsNullOrEmpty(openid)) return (400, Envelope(400, "openid is required", null));
            UserStore.Entry entry = store.Find(openid);
            if (entry == null) return (404, Envelope(404, "no save for this openid", null));
            var data = new JsonObject { ["checkpoint"] = entry.checkpoint, ["gameData"] = entry.gameData };
            return (200, Envelope(200, "success", data));
        }

        /// <summary>
        /// Body: UserRequest {openid}. Answers UserRankResponse: data.percentage is the share (0-100) of the
        /// other stored users whose checkpoint is lower; data also gives rank, total and the full list.
        /// Without an openid only the list is given.
        /// </summary>
        static (int, string) RankingList(JsonNode body)
        {
            string openid = Text(Get(body, "openid"));
            var ranked = store.Ranked();
            var list = new JsonArray();
            UserStore.Entry self = null;
            int selfRank = 0;
            for (int i = 0; i < ranked.Count; i++)
            {
                UserStore.Entry e = ranked[i];
                int rank = 1 + ranked.FindIndex(x => x.checkpoint == e.checkpoint);
                list.Add(new JsonObject { ["rank"] = rank, ["openid"] = e.openid, ["name"] = Text(Get(e.userInfo, "name")), ["checkpoint"] = e.checkpoint });
                if (e.openid == openid) { self = e; selfRank = rank; }
            }
            var data = new JsonObject { ["total"] = ranked.Count, ["list"] = list };
            if (!string.IsNullOrEmpty(openid))
            {
                if (self == null) return (404, Envelope(404, "no save for this openid", data));
                int others = ranked.Count - 1;
                int below = ranked.FindAll(x => x.checkpoint < self.checkpoint).Count;
                data["percentage"] = others == 0 ? 100f : (float)Math.Round(100.0 * below / others, 2);
                data["rank"] = selfRank;
                data["checkpoint"] = self.checkpoint;
            }
            return (200, Envelope(200, "success", data));
        }

        // ---- helpers ----

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>The HttpBody shape the game reads: code, message, timestamp, data.</summary>
        static string Envelope(int code, string message, JsonNode data)
        {
            var o = new JsonObject { ["code"] = code, ["message"] = message, ["timestamp"] = NowMs(), ["data"] = data };
            return o.ToJsonString(Options);
        }

        static string ReadText(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            return reader.ReadToEnd();
        }

        static JsonNode ReadJson(HttpListenerRequest request)
        {
            string text = ReadText(request);
            if (string.IsNullOrWhiteSpace(text)) return null;
            try { return JsonNode.Parse(text); }
            catch (JsonException) { return null; }
        }

        /// <summary>A property by name, any case (the game writes camelCase; Newtonsoft reads any case).</summary>
        internal static JsonNode Get(JsonNode node, string name)
        {
            if (node is not JsonObject o) return null;
            if (o.TryGetPropertyValue(name, out JsonNode exact)) return exact;
            foreach (var p in o) if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }

        internal static string Text(JsonNode node)
        {
            if (node is JsonValue v)
            {
                if (v.TryGetValue(out string s)) return s;
                return v.ToJsonString();
            }
            return node?.ToJsonString();
        }

        static int Int(JsonNode node)
        {
            if (node is JsonValue v)
            {
                if (v.TryGetValue(out int i)) return i;
                if (v.TryGetValue(out double d)) return (int)d;
                if (v.TryGetValue(out string s) && int.TryParse(s, out i)) return i;
            }
            return 0;
        }
    }
}
