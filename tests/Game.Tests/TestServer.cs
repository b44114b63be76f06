using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The server stand-in, started once in-process. http_proxy points the game's own URLs at it before
/// the first request is made, so no test reaches the hosts that src/ names.
/// </summary>
public static class TestServer
{
	static GameServer.Server server;
	static int port;

	// Before any test, so no request made by any scene goes out without the proxy.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void BeforeAnyTest() { Up(); }

	public static GameServer.Server Up()
	{
		if (server == null) {
			server = GameServer.Server.Start(port);
			port = server.Port;
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		}
		return server;
	}

	/// <summary>Stops the server; the proxy port then refuses, as an unreachable server would.</summary>
	public static void Down()
	{
		Up();
		server.Stop();
		server = null;
	}
}
