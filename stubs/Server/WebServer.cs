// Stand-in for the game's web server (not the real one): answers the game's form posts from memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	/// <summary>
	/// A small HTTP server on 127.0.0.1 that keeps rankings and users in memory and prints each request.
	/// </summary>
	public class WebServer
	{
		/// <summary>
		/// One ranking row; the extra fields are kept only because replaceRanking sends them.
		/// </summary>
		class Row
		{
			public string GenerateId, CountryCode, UserName, AppVer, Model;
			public int? Score, Daily, Total, Int01, Int02, Int03, Order;
			public DateTime Updated = DateTime.Now;
		}

		readonly HttpListener listener = new HttpListener();
		readonly JObject data;
		readonly List<KeyValuePair<string, Dictionary<string, string>>> requests = new List<KeyValuePair<string, Dictionary<string, string>>>();
		readonly Dictionary<string, Row> rows = new Dictionary<string, Row>();
		// date (yyyy-MM-dd) -> generateId -> best score of that date
		readonly Dictionary<string, Dictionary<string, int>> daily = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, int> users = new Dictionary<string, int>();
		// generateId -> the countryCode sent at registration, shown on that user's rows
		readonly Dictionary<string, string> countries = new Dictionary<string, string>();

		/// <summary>
		/// Port 0 picks a free loopback port; a null data file means data.json beside the assembly.
		/// </summary>
		public WebServer(int port = 0, string dataFile = null)
		{
			if (port == 0)
			{
				// HttpListener cannot bind port 0 itself, so borrow a free one from a socket.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			data = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
		}

		/// <summary>
		/// The address to post to, without a trailing slash.
		/// </summary>
		public string Url { get; }

		/// <summary>
		/// The day scores are recorded under for the daily ranking; null is today.
		/// </summary>
		public DateTime? Day { get; set; }

		/// <summary>
		/// A copy of the served requests so far (path and form), in order.
		/// </summary>
		public List<KeyValuePair<string, Dictionary<string, string>>> Requests
		{
			get { lock (requests) return new List<KeyValuePair<string, Dictionary<string, string>>>(requests); }
		}

		/// <summary>
		/// Begins serving on a background thread.
		/// </summary>
		public void Start()
		{
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Stops serving; the loop ends when GetContext throws.
		/// </summary>
		public void Stop()
		{
			listener.Close();
		}

		/// <summary>
		/// Serves one request at a time, so the data needs no locks of its own.
		/// </summary>
		void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				// One broken request (the listener itself refuses a body-less POST with 411) must not end the server.
				try
				{
					Serve(context);
				}
				catch (Exception e)
				{
					Console.WriteLine(context.Request.Url.AbsolutePath + " failed: " + e.Message);
				}
			}
		}

		void Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			var parsed = HttpUtility.ParseQueryString(body);
			Dictionary<string, string> form = parsed.AllKeys.Where(k => k != null).ToDictionary(k => k, k => parsed[k]);
			string answer = Answer(path, form);
			Console.WriteLine(context.Request.HttpMethod + " " + path + " " + string.Join(" ", form.Select(p => p.Key + "=" + p.Value)) + (answer == null ? " -> 404" : ""));
			if (answer != null)
			{
				// Recorded before answering, so a client that has its answer also finds it here.
				lock (requests) requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, form));
			}
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.ContentType = "application/json; charset=utf-8";
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{}");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>
		/// The JSON answer for a path, or null when the path is unknown.
		/// </summary>
		string Answer(string path, Dictionary<string, string> form)
		{
			string Get(string key) => form.TryGetValue(key, out string v) ? v : null;
			int? Num(string key) => int.TryParse(Get(key), out int n) ? n : null;
			switch (path)
			{
			case "/AvoidWeb/rest/ranking/updateScore":
			{
				Row row = RowOf(Get("generateId"));
				int? score = Num("score");
				if (score != null)
				{
					// The game sends each new daily best, which can be below the player's best score.
					row.Score = Math.Max(score.Value, row.Score ?? int.MinValue);
					string today = (Day ?? DateTime.Today).ToString("yyyy-MM-dd");
					if (!daily.TryGetValue(today, out var best)) daily[today] = best = new Dictionary<string, int>();
					best[row.GenerateId] = Math.Max(score.Value, best.TryGetValue(row.GenerateId, out int old) ? old : int.MinValue);
				}
				return "{}";
			}
			case "/AvoidWeb/rest/ranking/updateTotal":
				RowOf(Get("generateId")).Total = Num("total");
				return "{}";
			case "/AvoidWeb/rest/ranking/updateRankingName":
				RowOf(Get("generateId")).UserName = Get("userName");
				return "{}";
			case "/AvoidWeb/rest/ranking/replaceRanking":
				rows[Get("generate_id") ?? ""] = new Row
				{
					GenerateId = Get("generate_id"), CountryCode = Get("country_code"), UserName = Get("user_name"),
					Score = Num("score"), Daily = Num("daily"), Total = Num("total"),
					Int01 = Num("int01"), Int02 = Num("int02"), Int03 = Num("int03"),
					AppVer = Get("app_ver"), Model = Get("model"), Order = Num("order"),
				};
				return "{}";
			case "/AvoidWeb/rest/ranking/loadRankingHigh":
				return List(rows.Values.Where(r => r.Score != null).OrderByDescending(r => r.Score), r => r.Score, r => r.Daily);
			case "/AvoidWeb/rest/ranking/loadRankingTotal":
				return List(rows.Values.Where(r => r.Total != null).OrderByDescending(r => r.Total), r => r.Score, r => r.Daily);
			case "/AvoidWeb/rest/ranking/loadRankingDaily":
			{
				// Parsed rather than matched, so any date form the client sends finds its day.
				string date = DateTime.TryParse(Get("date"), out DateTime d) ? d.ToString("yyyy-MM-dd") : Get("date") ?? "";
				Dictionary<string, int> best = daily.TryGetValue(date, out var b) ? b : new Dictionary<string, int>();
				return List(best.Keys.Select(id => rows[id]).OrderByDescending(r => best[r.GenerateId]), r => best[r.GenerateId], r => best[r.GenerateId]);
			}
			case "/AvoidWeb/rest/user/register":
			{
				string id = Guid.NewGuid().ToString("N");
				users[id] = users.Count + 1;
				countries[id] = Get("countryCode");
				return JsonConvert.SerializeObject(new { generateId = id, userId = users[id] });
			}
			case "/AvoidWeb/rest/user/login":
			{
				string id = Get("generateId");
				// An empty answer makes the game register again.
				return id != null && users.TryGetValue(id, out int userId) ? JsonConvert.SerializeObject(new { generateId = id, userId }) : "{}";
			}
			case "/AvoidWeb/rest/main/loadMain":
				return data["main"].ToString(Formatting.None);
			case "/AvoidWeb/rest/dialog/loadDialog":
				return data["dialog"].ToString(Formatting.None);
			case "/AvoidWeb/rest/user/updateDailyHistory":
			case "/AvoidWeb/rest/common/insertCommonHistory":
			case "/Reward/rest/user/insert_install_info":
				// Kept only in Requests and the console line.
				return "{}";
			default:
				return null;
			}
		}

		/// <summary>
		/// The row for an id, made when missing; its change time is set to now, since callers change it.
		/// </summary>
		Row RowOf(string generateId)
		{
			generateId = generateId ?? "";
			if (!rows.TryGetValue(generateId, out Row row)) rows[generateId] = row = new Row { GenerateId = generateId, CountryCode = countries.GetValueOrDefault(generateId) };
			row.Updated = DateTime.Now;
			return row;
		}

		/// <summary>
		/// At most 100 rows in the ranking answer's shape, with score and daily taken from the given readers.
		/// </summary>
		static string List(IEnumerable<Row> ordered, Func<Row, int?> score, Func<Row, int?> daily)
		{
			var list = ordered.Take(100).Select(r => new
			{
				generateId = r.GenerateId, countryCode = r.CountryCode, userName = r.UserName,
				score = score(r), daily = daily(r), total = r.Total,
				updateDatetime = r.Updated.ToString("yyyy-MM-ddTHH:mm:ss"),
			});
			return JsonConvert.SerializeObject(new { list });
		}
	}
}
