// Stand-in for the backend's user database: the uploaded users and saves, by openid, kept in
// memory and written to a JSON file after each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed class UserStore
    {
        public sealed class Entry
        {
            public string openid;
            public JsonObject userInfo;
            public int checkpoint;
            public string gameData;
            public long updated;
        }

        readonly string file;
        readonly object gate = new object();
        readonly Dictionary<string, Entry> users = new Dictionary<string, Entry>();

        public UserStore(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            var root = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
            if (root == null) return;
            foreach (var pair in root)
            {
                if (pair.Value is not JsonObject o) continue;
                users[pair.Key] = new Entry
                {
                    openid = pair.Key,
                    userInfo = o["userInfo"]?.DeepClone() as JsonObject,
                    checkpoint = o["checkpoint"]?.GetValue<int>() ?? 0,
                    gameData = o["gameData"]?.GetValue<string>(),
                    updated = o["updated"]?.GetValue<long>() ?? 0,
                };
            }
        }

        public void Put(string openid, JsonObject userInfo, int checkpoint, string gameData, long now)
        {
            lock (gate)
            {
                users[openid] = new Entry { openid = openid, userInfo = userInfo, checkpoint = checkpoint, gameData = gameData, updated = now };
                Write();
            }
        }

        public Entry Find(string openid)
        {
            lock (gate) return users.TryGetValue(openid, out Entry e) ? e : null;
        }

        /// <summary>Highest checkpoint first; ties by the earlier upload.</summary>
        public List<Entry> Ranked()
        {
            lock (gate) return users.Values.OrderByDescending(e => e.checkpoint).ThenBy(e => e.updated).ToList();
        }

        void Write()
        {
            var root = new JsonObject();
            foreach (Entry e in users.Values)
                root[e.openid] = new JsonObject
                {
                    ["userInfo"] = e.userInfo?.DeepClone(),
                    ["checkpoint"] = e.checkpoint,
                    ["gameData"] = e.gameData,
                    ["updated"] = e.updated,
                };
            string tmp = file + ".tmp";
            File.WriteAllText(tmp, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            File.Move(tmp, file, true);
        }
    }
}
