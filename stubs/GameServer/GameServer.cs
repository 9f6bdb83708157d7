// Stands in for the game's server ("College Basketball MVP" backend): the encrypted HTTP API (login, sync,
// leaderboards, tournaments, 3PC, M2G, gifts, orders), the asset bundles, and the hub / play / monitor
// Socket.IO sockets. Plain but real: every answer is computed from what is sent and from what is stored per
// user under the data folder. It binds to 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServerStub
{
	public class GameServer
	{
		WebApplication app;

		/// <summary>Base address, e.g. http://127.0.0.1:5080 (what GAME_SERVER is set to).</summary>
		public string Url { get; private set; }
		public int Port { get; private set; }
		public string DataDir { get; private set; }
		/// <summary>The per-user store (one JSON file per user under DataDir/users).</summary>
		public Store Store { get; private set; }
		/// <summary>Added to the real clock: lets a caller move the server into another day or week.</summary>
		public TimeSpan ClockOffset { get; set; }
		public DateTime UtcNow { get { return DateTime.UtcNow + ClockOffset; } }
		/// <summary>How long the hub waits for a second finder before answering with a bot.</summary>
		public double BotWaitSeconds { get; set; } = 5;
		/// <summary>The app version the server announces in updateInfo (GAME_SERVER_VERSION; empty: none). A client
		/// older than it shows its update popup.</summary>
		public string AnnouncedVersion { get; set; } = Environment.GetEnvironmentVariable("GAME_SERVER_VERSION") ?? string.Empty;
		/// <summary>Whether the announced version is a forced update (GAME_SERVER_FORCE_UPDATE=1): the client stops its boot.</summary>
		public bool ForceUpdate { get; set; } = Environment.GetEnvironmentVariable("GAME_SERVER_FORCE_UPDATE") is string f && (f == "1" || f.Equals("true", StringComparison.OrdinalIgnoreCase));
		/// <summary>The play-server URL the hub hands out (its own socket endpoint).</summary>
		public string SocketUrl { get { return "ws://127.0.0.1:" + Port + "/socket.io/?EIO=4&transport=websocket"; } }

		internal Catalog catalog;
		internal Api api;
		internal Sockets sockets;
		internal Bundles bundles;

		/// <summary>Starts the server on 127.0.0.1 (port 0: a free port; see Url), storing users under dataDir and reading the
		/// game's data from the Resources folder next to this program (Resources, else Assets/Resources).</summary>
		public static GameServer Start(int port, string dataDir)
		{
			string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(resources)) resources = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
			return Start(port, dataDir, resources);
		}

		public static GameServer Start(int port, string dataDir, string resourcesDir)
		{
			GameServer s = new GameServer();
			s.DataDir = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(s.DataDir);
			s.Store = new Store(Path.Combine(s.DataDir, "users"));
			s.catalog = Catalog.Load(resourcesDir);
			s.bundles = new Bundles(s.catalog);
			s.api = new Api(s);
			s.sockets = new Sockets(s);

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();   // the caller decides when to stop, not the console
			builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
			s.app = builder.Build();
			s.app.UseWebSockets();
			s.app.Run(s.Handle);
			s.app.StartAsync().GetAwaiter().GetResult();
			string address = s.app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>()
				.Features.Get<IServerAddressesFeature>().Addresses.First();
			s.Port = new Uri(address).Port;
			s.Url = "http://127.0.0.1:" + s.Port;
			return s;
		}

		public void Stop()
		{
			if (app == null) return;
			sockets.CloseAll();
			app.StopAsync().GetAwaiter().GetResult();
			((IDisposable)app).Dispose();
			app = null;
		}

		async Task Handle(HttpContext ctx)
		{
			string path = Api.NormalizePath(ctx.Request.Path.Value);
			if (path.EndsWith("socket.io", StringComparison.OrdinalIgnoreCase))
			{
				if (ctx.WebSockets.IsWebSocketRequest) await sockets.Accept(ctx);
				else ctx.Response.StatusCode = 400;
				return;
			}
			if (await bundles.TryServe(ctx, path)) return;
			await api.Handle(ctx, path);
		}

		/// <summary>Runs the server on 127.0.0.1: port from the first argument or GAME_SERVER_PORT (default 5080),
		/// data folder from the second argument or GAME_SERVER_DATA (default ./server-data).</summary>
		public static void Main(string[] args)
		{
			int port = 5080;
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(portText)) port = int.Parse(portText);
			string data = args.Length > 1 ? args[1] : (Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? "server-data");
			GameServer server = Start(port, data);
			Console.WriteLine("game server stand-in on " + server.Url + " (data in " + server.DataDir + ")");
			ManualResetEventSlim done = new ManualResetEventSlim();
			Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
			using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); }))
				done.Wait();
			server.Stop();
		}

		class QuietLifetime : IHostLifetime
		{
			public Task WaitForStartAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
			public Task StopAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
		}
	}
}
