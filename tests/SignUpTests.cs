/*
 * Runs the sign-in menu against `ScoreServer`, which listens on a loopback port that `http_proxy`
 * names. Each request from `adduser` therefore reaches that server. The static constructor fixes
 * the port before any request is made. Each fact then builds the menus and uses `SignIn` to wait
 * for the request and for the time the script needs to act on the reply. The server, not
 * PlayerPrefs, remembers which password goes with each name.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sign-up through the score server stand-in, reached as the proxy.</summary>
public class SignUpTests : SceneTest {
	static int port;

	/// <summary>Points the proxy setting at a free port before any request reads it.</summary>
	static SignUpTests() {
		// Port 0 asks the OS for a free port. The probe is released so the server can bind that
		// port later.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	adduser menu;

	/// <summary>The menus as the scene wires them: adduser on Menu, manu1 with NikeName, manu3 with user, nikname, pass.</summary>
	public SignUpTests() {
		menu = Make("Menu").AddComponent<adduser>();
		menu.manu1 = Make("manu1");
		menu.manu3 = Make("manu3");
		menu.NikeName = menu.manu1.AddComponent<Text>();
		(menu.user, menu.nikname, menu.pass) = (menu.manu3.AddComponent<Text>(), menu.manu3.AddComponent<Text>(), menu.manu3.AddComponent<Text>());
		// `nikname` starts hidden and is turned on only after a refused sign-up.
		menu.nikname.enabled = false;
	}

	void SignIn(string name, string pass) {
		(menu.user.text, menu.pass.text) = (name, pass);
		menu.SignIn();
		// The wait is capped at 10 s. Then 1.1 s of scene time runs so the script can handle the
		// reply.
		SpinWait.SpinUntil(() => menu.WebRequest.isDone, 10000);
		Engine.Run(1.1f);
	}

	[Fact]
	public void SignUpStoresANewNameAndRefusesATakenOneWithAnotherPassword() {
		var server = new TcpListener(IPAddress.Loopback, port);
		server.Start();
		Task.Run(() => ScoreServer.Serve(server));
		try {
			Engine.Frame();
			// With the server listening, the first frame opens `manu3`.
			Assert.True(menu.manu3.active && !menu.manu1.active);
			menu.user.text = "";
			// An empty name prints "not ok" and sends no request.
			menu.SignIn();
			Assert.Contains("not ok", output.ToString());
			Assert.Null(menu.WebRequest);

			SignIn("Alice", "secret");
			Assert.Equal("Alice", PlayerPrefs.GetString("nickname"));
			Assert.Equal("Alice", menu.NikeName.text);
			Assert.True(menu.manu1.active && !menu.manu3.active);

			// PlayerPrefs are wiped here, so only the server can refuse "Alice" with another
			// password and then accept the original one.
			PlayerPrefs.DeleteAll();
			SignIn("Alice", "other");
			Assert.Equal("", menu.user.text);
			Assert.True(menu.nikname.enabled);
			Assert.Equal("", PlayerPrefs.GetString("nickname"));
			SignIn("Alice", "secret");
			Assert.Equal("Alice", PlayerPrefs.GetString("nickname"));
		}
		finally {
			server.Stop();
		}
	}

	[Fact]
	public void OfflinePlayersSkipSignUp() {
		Engine.Frame();
		// With nothing listening, the first frame opens `manu1`, and a sign-in prints "not ok"
		// even with a name given.
		Assert.True(menu.manu1.active && !menu.manu3.active);
		menu.user.text = "Bob";
		menu.SignIn();
		Assert.Contains("not ok", output.ToString());
	}
}
