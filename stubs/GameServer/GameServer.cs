// Stand-in for the game's web server (/init and /game endpoints): accounts, cloud save, shop and hearts, kept in JSON files.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public class Account { public int GUID, TOKEN, HEART, AD_OFF; public string GPLUS, TEXT, REGDATE; }

	class Fail : Exception { public int No; public Fail(int no) { No = no; } }

	public sealed class GameServerHost : IDisposable
	{
		public const int BadHash = 1, BadUser = 2, NoSave = 3, Unpaid = 4, NoProduct = 5, BadRequest = 6;
		static readonly JsonSerializerOptions Opt = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly byte[] Png = MakePng();
		const string DefaultProducts = """
[
{"ID":1,"GCODE_FREE":"heart_5","ICODE":"heart_5","ICODE_FREE":"heart_5","AD":"0","HEART":5,"HOT":0,"SALE":0,"HEART_BONUS":0},
{"ID":2,"GCODE_FREE":"heart_20","ICODE":"heart_20","ICODE_FREE":"heart_20","AD":"0","HEART":20,"HOT":1,"SALE":0,"HEART_BONUS":5},
{"ID":3,"GCODE_FREE":"heart_50","ICODE":"heart_50","ICODE_FREE":"heart_50","AD":"0","HEART":50,"HOT":0,"SALE":20,"HEART_BONUS":15},
{"ID":4,"GCODE_FREE":"ad_off","ICODE":"ad_off","ICODE_FREE":"ad_off","AD":"1","HEART":0,"HOT":0,"SALE":0,"HEART_BONUS":0}
]
""";
		readonly HttpListener _listener = new HttpListener();
		readonly string _dir;
		readonly List<Account> _accounts = new List<Account>();
		public readonly string Url;

		// url null or empty: a free loopback port.
		public static GameServerHost Start(string url, string dataDir) { return new GameServerHost(url, dataDir); }

		GameServerHost(string url, string dataDir)
		{
			if (string.IsNullOrEmpty(url)) { var t = new TcpListener(IPAddress.Loopback, 0); t.Start(); url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port; t.Stop(); }
			Url = url.TrimEnd('/');
			_dir = dataDir;
			Directory.CreateDirectory(_dir);
			if (File.Exists(At("accounts.json"))) _accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(At("accounts.json")), Opt);
			if (!File.Exists(At("products.json"))) File.WriteAllText(At("products.json"), DefaultProducts);
			_listener.Prefixes.Add(Url + "/");
			_listener.Start();
			Task.Run(Loop);
		}

		public void Dispose() { _listener.Close(); }

		string At(string name) { return Path.Combine(_dir, name); }

		static string Env(string key, string def) { string v = Environment.GetEnvironmentVariable(key); return string.IsNullOrEmpty(v) ? def : v; }

		async Task Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = await _listener.GetContextAsync(); } catch { return; }
				try { Serve(ctx); } catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			HttpListenerRequest r = ctx.Request;
			string path = r.Url.AbsolutePath, result = "1", type = "application/json";
			byte[] body;
			if (path == "/init/promotion.png") { body = Png; type = "image/png"; }
			else if (path == "/init/config.php")
				body = Encoding.UTF8.GetBytes(new JsonObject { ["GG_VERSION"] = "1", ["TIME"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["IS_AD"] = Env("GAME_AD", "1"),
					["APP_URL"] = Env("GAME_APP_URL", Url + "/app"), ["IMG_URL"] = Env("GAME_IMG_URL", Url + "/init/promotion.png") }.ToJsonString(Opt));
			else if (path.StartsWith("/game/"))
			{
				string b = HttpUtility.ParseQueryString(new StreamReader(r.InputStream).ReadToEnd())["b"] ?? HttpUtility.ParseQueryString(r.Url.Query)["b"];
				JsonNode data;
				try { data = Game(path.Substring(6), b); }
				catch (Exception e) { int no = e is Fail f ? f.No : BadRequest; result = "0 NO=" + no; data = new JsonObject { ["NO"] = no }; }
				body = Encoding.UTF8.GetBytes(new JsonObject { ["RESULT"] = result.Substring(0, 1), ["DATA"] = data.ToJsonString(Opt) }.ToJsonString(Opt));
			}
			else { ctx.Response.StatusCode = 404; body = new byte[0]; result = "404"; }
			Console.WriteLine(path + " " + result);
			ctx.Response.ContentType = type;
			ctx.Response.Close(body, false);
		}

		JsonNode Game(string name, string b)
		{
			string text = Encoding.UTF8.GetString(Convert.FromBase64String(b.Replace(' ', '+')));
			JsonNode req = JsonNode.Parse(text);
			string md5 = (string)req["MD5"];
			if (string.IsNullOrEmpty(md5) || md5.ToLowerInvariant() != Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text.Replace(md5, Env("GAME_MD5_SEED", "#MD5_SEED#"))))))
				throw new Fail(BadHash);
			JsonNode data = JsonNode.Parse((string)req["DATA"]);
			string gplus = (string)data["GPLUS"], gtext = (string)data["TEXT"];
			Account acc;
			if (name == "create.php")
			{
				acc = string.IsNullOrEmpty(gplus) ? null : _accounts.Find(x => x.GPLUS == gplus);
				if (acc == null)
				{
					int id;
					do id = Random.Shared.Next(1, int.MaxValue); while (_accounts.Exists(x => x.GUID == id));
					_accounts.Add(acc = new Account { GUID = id, TOKEN = Random.Shared.Next(1, int.MaxValue), GPLUS = gplus, HEART = int.Parse(Env("GAME_START_HEARTS", "0")) });
				}
				return Ids(acc);
			}
			int guid = (int)req["GUID"], token = (int)req["TOKEN"];
			acc = _accounts.Find(x => x.GUID == guid && x.TOKEN == token) ?? throw new Fail(BadUser);
			switch (name)
			{
				case "link.php":
					if (string.IsNullOrEmpty(gplus)) throw new Fail(BadRequest);
					Account other = _accounts.Find(x => x.GPLUS == gplus);
					if (other != null) return Ids(other);
					acc.GPLUS = gplus;
					return Ids(acc);
				case "save.php":
					acc.TEXT = gtext;
					acc.REGDATE = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
					Save();
					return new JsonObject { ["REGDATE"] = acc.REGDATE };
				case "load.php":
					if (string.IsNullOrEmpty(acc.TEXT)) throw new Fail(NoSave);
					return new JsonObject { ["TEXT"] = acc.TEXT, ["REGDATE"] = acc.REGDATE };
				case "save_log.php":
				case "debug.php":
					string line = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + " " + guid + " " + gtext;
					File.AppendAllText(At(name == "debug.php" ? "debug.txt" : "logs.txt"), line + "\n");
					Console.WriteLine(name + ": " + line);
					return new JsonObject();
				case "shop_list.php":
					JsonObject items = new JsonObject();
					foreach (JsonNode p in Products()) items[items.Count.ToString()] = p.DeepClone();
					return new JsonObject { ["HEART"] = acc.HEART, ["AD_OFF"] = acc.AD_OFF, ["ITEM"] = items.ToJsonString(Opt) };
				case "buy.php":
					int pid = (int)data["ID"];
					JsonNode prod = Products().FirstOrDefault(p => (int)p["ID"] == pid) ?? throw new Fail(NoProduct);
					if (Env("GAME_RECEIPTS_PAID", "0") != "1") throw new Fail(Unpaid);
					if ((string)prod["AD"] == "1") acc.AD_OFF = 1;
					else acc.HEART += (int)prod["HEART"] + (int)prod["HEART_BONUS"];
					return Hearts(acc);
				case "resurrection.php":
					if (acc.HEART <= 0) return new JsonObject { ["RESULT"] = 0, ["HEART"] = 0 };
					acc.HEART--;
					Save();
					return new JsonObject { ["RESULT"] = 1, ["HEART"] = acc.HEART };
			}
			throw new Fail(BadRequest);
		}

		JsonObject Ids(Account a) { Save(); return new JsonObject { ["GUID"] = a.GUID, ["TOKEN"] = a.TOKEN }; }

		JsonObject Hearts(Account a) { Save(); return new JsonObject { ["HEART"] = a.HEART, ["AD_OFF"] = a.AD_OFF }; }

		void Save() { File.WriteAllText(At("accounts.json"), JsonSerializer.Serialize(_accounts, Opt)); }

		JsonArray Products() { return JsonNode.Parse(File.ReadAllText(At("products.json"))).AsArray(); }

		static byte[] MakePng()
		{
			MemoryStream png = new MemoryStream(), z = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { 0, 0, 0, 2, 0, 0, 0, 2, 8, 2, 0, 0, 0 });
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal)) zs.Write(new byte[] { 0, 255, 255, 255, 255, 255, 255, 0, 255, 255, 255, 255, 255, 255 });
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray(), n = new byte[8];
			uint c = 0xFFFFFFFF;
			foreach (byte x in td) { c ^= x; for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320 & (0 - (c & 1))); }
			BinaryPrimitives.WriteUInt32BigEndian(n, (uint)data.Length);
			BinaryPrimitives.WriteUInt32BigEndian(n.AsSpan(4), ~c);
			s.Write(n, 0, 4); s.Write(td); s.Write(n, 4, 4);
		}
	}

	public static class Program
	{
		public static void Main()
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL"), dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			using GameServerHost server = GameServerHost.Start(string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080" : url, string.IsNullOrEmpty(dir) ? "server-data" : dir);
			Console.WriteLine("Game server at " + server.Url + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
