using System;
using UnityEngine;

namespace Cross
{
	/// <summary>
	/// サーバーへのリクエストを作る
	/// </summary>
	public static class JsonManager
	{
		/// <summary>
		/// Environment variable naming the server that every request goes to.
		/// </summary>
		private const string ServerVariable = "GAME_SERVER";

		/// <summary>
		/// Used when GAME_SERVER is unset, so that no request leaves this machine.
		/// </summary>
		private const string DefaultServer = "http://127.0.0.1:8080";

		/// <summary>
		/// Makes a request posting pairs (name, value, name, value...); nothing is sent until
		/// Start.
		/// </summary>
		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] pairs)
		{
			return new JsonOperation(ToServer(url), success, failure, @finally, pairs);
		}

		public static JsonOperation Create(string url, Action<JsonOperation> success, params object[] pairs)
		{
			return Create(url, success, null, null, pairs);
		}

		/// <summary>
		/// Keeps the path and query of url and takes the scheme, host and port from GAME_SERVER,
		/// e.g. http://app.example:8080/AvoidWeb/rest/x goes to http://127.0.0.1:8080/AvoidWeb/rest/x.
		/// Read at each call, so a changed variable takes effect on the next request.
		/// </summary>
		static string ToServer(string url)
		{
			string server = Environment.GetEnvironmentVariable(ServerVariable);
			if(string.IsNullOrEmpty(server))
			{
				server = DefaultServer;
			}
			return server.TrimEnd('/') + new Uri(url).PathAndQuery;
		}
	}
}
