// Stand-in for the game's ranking server: plain HTTP on 127.0.0.1, in memory. Each POST carries JSON
// {"data":{"rpc":N,"deviceID":...,...}} and is answered with {"msgs":{...}}, as the game's dialogs read it:
// 100 login (nickName, avatarID), 106 avatar (avatarID), 107 nickname (nickName) -> {"result":1};
// 104 best record (type 0: level, starsNum, score, highest first; type N: level N's time in score, lowest first) -> {"result":1};
// 105 rankings (type, rankStart, rankCount) -> {"type","myRank","rankLists":[{nickName,avatarID,score,level,starsNum,rankIndex}]}.
// Every ranking is computed from what the devices sent. Run: dotnet run --project stubs/GameServer -- <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer : IDisposable
{
    class Device
    {
        public string deviceID;
        public string nickName = "";
        public int avatarID;
        public bool hasTier;           // a type-0 record was sent
        public int level, starsNum;    // tier (段位) and its stars
        public double score;           // tier score
        public readonly Dictionary<int, double> times = new Dictionary<int, double>();  // level id -> best time
    }

    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly HttpListener listener = new HttpListener();
    readonly List<Device> devices = new List<Device>();  // in the order they first asked

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        using GameServer server = Start(port);
        Console.WriteLine("Game server listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    // Listens on http://127.0.0.1:port/ (any path) until disposed; requests are served one at a time.
    public static GameServer Start(int port)
    {
        var server = new GameServer();
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    public void Dispose() => listener.Close();

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }  // closed
            string answer;
            try
            {
                JsonNode data = JsonNode.Parse(new StreamReader(ctx.Request.InputStream).ReadToEnd())["data"];
                answer = new JsonObject { ["msgs"] = Answer(data) }.ToJsonString(Options);
            }
            catch (Exception e)
            {
                ctx.Response.StatusCode = 400;
                answer = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    JsonObject Answer(JsonNode data)
    {
        string id = data["deviceID"]?.GetValue<string>() ?? "";
        Device me = devices.FirstOrDefault(d => d.deviceID == id);
        if (me == null) devices.Add(me = new Device { deviceID = id });
        switch (data["rpc"].GetValue<int>())
        {
            case 100:
                me.nickName = data["nickName"]?.GetValue<string>() ?? me.nickName;
                me.avatarID = data["avatarID"]?.GetValue<int>() ?? me.avatarID;
                return new JsonObject { ["result"] = 1 };
            case 106:
                me.avatarID = data["avatarID"].GetValue<int>();
                return new JsonObject { ["result"] = 1 };
            case 107:
                me.nickName = data["nickName"].GetValue<string>();
                return new JsonObject { ["result"] = 1 };
            case 104:
                Record(me, data["type"].GetValue<int>(), data);
                return new JsonObject { ["result"] = 1 };
            case 105:
                return Rankings(me, data["type"].GetValue<int>(), data["rankStart"].GetValue<int>(), data["rankCount"].GetValue<int>());
            default:
                return new JsonObject { ["error"] = "unknown rpc" };
        }
    }

    // Keeps the better of the stored and the sent record.
    static void Record(Device me, int type, JsonNode data)
    {
        double score = data["score"].GetValue<double>();
        if (type != 0)
        {
            if (!me.times.TryGetValue(type, out double best) || score < best) me.times[type] = score;
            return;
        }
        int level = data["level"].GetValue<int>(), stars = data["starsNum"].GetValue<int>();
        if (!me.hasTier || (level, stars, score).CompareTo((me.level, me.starsNum, me.score)) > 0)
        {
            me.hasTier = true;
            me.level = level;
            me.starsNum = stars;
            me.score = score;
        }
    }

    // Type 0: the tier list, by level, then stars, then score, highest first. Type N: level N's list by time, lowest first.
    JsonObject Rankings(Device me, int type, int rankStart, int rankCount)
    {
        List<Device> ranked = type == 0
            ? devices.Where(d => d.hasTier).OrderByDescending(d => d.level).ThenByDescending(d => d.starsNum).ThenByDescending(d => d.score).ToList()
            : devices.Where(d => d.times.ContainsKey(type)).OrderBy(d => d.times[type]).ToList();
        var list = new JsonArray();
        for (int i = rankStart; i < Math.Min(rankStart + rankCount, ranked.Count); i++)
        {
            Device d = ranked[i];
            list.Add(new JsonObject
            {
                ["nickName"] = d.nickName,
                ["avatarID"] = d.avatarID,
                ["score"] = type == 0 ? d.score : d.times[type],
                ["level"] = d.level,
                ["starsNum"] = d.starsNum,
                ["rankIndex"] = i,
            });
        }
        return new JsonObject { ["type"] = type, ["myRank"] = ranked.IndexOf(me), ["rankLists"] = list };
    }
}
