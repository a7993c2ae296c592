// Stand-in for the game's web server (not the real one): the console entry point.
using System;
using System.Threading;

namespace Server
{
	/// <summary>
	/// Runs the stand-in from the command line: `dotnet run --project stubs/Server -- 8080`.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Serves on the port given as the first argument (8080 by default) until killed.
		/// </summary>
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			WebServer server = new WebServer(port);
			server.Start();
			Console.WriteLine("listening on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
