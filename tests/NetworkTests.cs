/*
 * Starts two copies of the game's server in this process, each on a port found free. The menu is
 * pointed at one of them through the http_proxy variable, with PING_ADDRESS on loopback. The tests
 * load the first scene or the main menu, run frames, and check the auth request, news, version
 * state and invite codes the server answers with. Play.Fresh clears both variables, which gives
 * the offline case.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The menu's requests reach the game's server stand-in, started here on free ports.</summary>
public class NetworkTests
{
	/// <summary>
	/// Both servers start once, when the class is first used. Each gets its port first, then a
	/// version number and two news words, giving "Mud season" and ACTUAL for current and UPDATE for
	/// outdated.
	/// </summary>
	static readonly int current = Server("13", "Mud", "season"), outdated = Server("12", "Old", "news");

	static int Server(params string[] args)
	{
		// Port 0 makes the system pick a free port, which is read and then released for the server
		// to bind.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		new Thread(() => GameServer.Main(new[] { port.ToString() }.Concat(args).ToArray())) { IsBackground = true }.Start();
		// Polls up to 100 times at 50 ms, 5 s in all, for the server to accept a connection; the
		// port is returned either way.
		for (int i = 0; i < 100 && !Listening(port); i++) { Thread.Sleep(50); }
		return port;
	}

	static bool Listening(int port)
	{
		try { new TcpClient("127.0.0.1", port).Dispose(); return true; }
		catch (SocketException) { return false; }
	}

	static void Online(int port)
	{
		Play.Fresh();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("PING_ADDRESS", "127.0.0.1");
	}

	static string Device()
	{
		return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "phone").Call<string>("getDeviceId");
	}

	[Fact]
	public void FirstStartSendsTheDeviceIdToAuth()
	{
		Online(current);
		Assert.Contains("/Auth?imei=" + Device() + " -> ok", Play.Scene(Scenes.First) + Play.Run("frames 2"));
	}

	[Fact]
	public void TheNewsShowsAndTheVersionButtonSaysWhetherTheGameIsCurrent()
	{
		Online(current);
		Play.Scene("MainMenu");
		Play.Run("frames 2");
		Assert.Equal("Mud season", Play.Text("NewsText"));
		Assert.Equal("ACTUAL", Play.Text("VersionText"));
		Online(outdated);
		Play.Scene("MainMenu");
		Play.Run("frames 2");
		Assert.Equal("UPDATE", Play.Text("VersionText"));
		Assert.Equal("version-update", Play.Get<UnityEngine.UI.Button>("VersionButton").image.sprite.name);
		Play.Fresh();
		Play.Scene("MainMenu");
		Assert.DoesNotContain("[exception]", Play.Run("frames 2"));
		Assert.Null(Play.Find("VersionButton"));
	}

	[Fact]
	public async Task InvitesShowTheCodeOnceThePingIsInAndAFriendCodeGetsOneOfThreeAnswers()
	{
		Online(current);
		Play.Scene("MainMenu");
		Play.Run("frames 1");
		Assert.Null(Play.Find("InviteButton"));
		Play.Run("frames 1");
		Assert.NotNull(Play.Find("InviteButton"));
		Assert.Matches("^[0-9]{6}$", Play.Text("MyCodeText"));
		HttpClient friend = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + current) });
		string code = await friend.GetStringAsync("http://servers.game-server.example/index.php/Offroad3/Invite?imei=123456789012345");
		string o = Play.Run("call MainMenu.OpenPage invite", "type FriendCodeText " + code, "call InviteFriends.SendFriendCode", "frames 1");
		Assert.Contains("You have successfully activated the invitation", o);
		// A successful invite adds 3000 to the first-run score of 25000.
		Assert.Equal(28000, PlayerPrefs.GetInt("score"));
		o = Play.Run("call InviteFriends.SendFriendCode", "frames 1");
		Assert.Contains("The user has already been invited", o);
		o = Play.Run("type FriendCodeText 12", "call InviteFriends.SendFriendCode", "frames 1");
		Assert.Contains("Such code does not exist.", o);
	}
}
