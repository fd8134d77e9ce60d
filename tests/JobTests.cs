using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md, played through the player's scenes as a user plays them.
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from its own empty prefs
	/// file.
	/// </summary>
	private readonly string prefs = Path.GetTempFileName();

	/// <summary>
	/// Engine, PlayerPrefs and SceneManager are static and shared, which is why the assembly turns
	/// off parallel tests.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.Load(prefs);
		Engine.quit = false;
		// This sends every HttpClient request to a local port, so no test reaches a real server.
		// J15 replaces it with its own server's port.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
	}

	private static DiceController Dice => Engine.objects.First(o => o.name == "Dice").GetComponent<DiceController>();

	private static string Play(string scene, params string[] commands)
	{
		Player.Start(scene);
		return Do(commands);
	}

	/// <summary>
	/// Only the screen after the last command is returned.
	/// </summary>
	private static string Do(params string[] commands) => commands.Aggregate("", (screen, command) => Player.Do(command));

	private static string Open(params int[] faces)
	{
		// The 1.5 s wait lets the shake finish so the Mo button is shown (see J8).
		Do("click Xoc", "wait 1.5");
		// This overwrites the first faces of the rolled result, so the open pays out on known
		// dice.
		faces.CopyTo(Dice.Result, 0);
		return Player.Do("click Mo");
	}

	private static void Shows(string screen, params string[] parts) => Assert.All(parts, part => Assert.Contains(part, screen));

	private static void Scene(string name) => Assert.Equal(name, SceneManager.GetActiveScene().name);

	[Fact]
	public void J1_J2_MenuAndMusic()
	{
		PlayerPrefs.SetInt("music", 0);
		Shows(Player.Start("0"), "Music: on", "audio: plays song0", "audio: paused");
		Scene("Menu");
		Shows(Do("click Music"), "audio: playing");
		Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
		Shows(Do("wait 30"), "audio: plays song");
	}

	[Fact]
	public void J3_J5_MenuButtons()
	{
		PlayerPrefs.SetInt("Gold", 5000);
		Shows(Play("0", "click NorviZo"), "browser: opens http://www.dice-demo.example");
		Shows(Do("click Game1"), "GoldD: \"100k\"");
		Play("0", "click Game2");
		Scene("Game2");
		Play("0", "click XepHang");
		Scene("XepHang");
	}

	[Fact]
	public void J6_OneChipIsOnAtATime()
	{
		Shows(Play("1", "click 5k", "click 2k"), "5k: off");
		Shows(Do("click nai", "click 2k"), "GoldD: \"98k\"", "2k: on");
	}

	[Fact]
	public void J7_BetsAndTheirLimits()
	{
		Shows(Play("1", "click nai"), "Money(Clone): [1k]", "Effect(Clone): \"-1k\" red", "GoldD: \"99k\"");
		PlayerPrefs.SetInt("Gold", 7000);
		Shows(Play("1", "click nai", "click nai", "click bau", "click ga", "click ca", "click cua", "click tom"), "Msg: \"Chỉ được đặt cược 6 lần thôi nhé\"");
		PlayerPrefs.SetInt("Gold", 1000);
		Shows(Play("1", "click nai", "click nai"), "Msg: \"Không đủ tiền rồi T_T\"");
		Shows(Play("1", "click 2k", "click nai"), "Msg: \"Không đủ tiền rồi :(\"");
	}

	[Fact]
	public void J8_ShakeCoversThePlateRunsTheDiceAndAsksTheServer()
	{
		string screen = Play("1", "click Xoc", "wait 1.5");
		Shows(screen, "Nap: [bowl]\n", "Dice: [dia] at (0.00, 0.50, 0.00)", "Mo: button");
		Assert.DoesNotContain("Xoc: button", screen);
		// Splitting on the request name gives n + 1 pieces for n requests, so this checks for
		// exactly two.
		Assert.Equal(2, Player.Do("wait 2.3").Split("get_device_result").Length - 1);
	}

	[Fact]
	public void J9_J10_OpenPaysAndCancelGivesBack()
	{
		Shows(Play("1", "click Xoc", "wait 1.5", "click Mo"), "Msg: \"Đặt cược đi đã rồi mới mở đĩa\"");
		Assert.DoesNotContain("Msg:", Do("wait 2", "click nai", "click bau"));
		Assert.DoesNotContain("An: [An]", Open(0, 0, 3));
		Shows(Open(0, 0, 3), "An: [An]", "Thua: [Thua]", "Effect(Clone): \"+3k\" green", "GoldD: \"101k\"");
		string screen = Do("click ga");
		Shows(screen, "Nap: [bowl]", "Money(Clone): [1k]");
		Assert.DoesNotContain("An: [An]", screen);
		screen = Do("click HuyCuoc");
		Shows(screen, "GoldD: \"101k\"");
		Assert.DoesNotContain("Money(Clone)", screen);
	}

	[Fact]
	public void J11_BrokeCountsDownTo10k()
	{
		PlayerPrefs.SetInt("Gold", 1000);
		Play("1", "click nai");
		Open(1, 1, 1);
		Shows(Open(1, 1, 1), "Msg: \"Thua hết tiền rồi :(\"");
		Shows(Do("wait 2.1"), "Number: \"10\"");
		Shows(Do("wait 10"), "GoldD: \"10k\"", "Msg: \"Bạn vừa được nạp 10k. Chúc bạn chơi game vui vẻ!\"");
	}

	[Fact]
	public void J12_GoldIsKeptAcrossScenesAndStarts()
	{
		Play("1", "click nai", "click HuyCuoc", "click TrangChu");
		Scene("Menu");
		PlayerPrefs.Save();
		PlayerPrefs.Load(prefs);
		// The 1k bet was cancelled, so the saved gold is back at the starting 100k.
		Assert.Equal(100000, PlayerPrefs.GetInt("Gold", 0));
		Shows(Player.Start("1"), "GoldD: \"100k\"");
		Do("click nai");
		Open(1, 1, 1);
		Open(1, 1, 1);
		PlayerPrefs.Load(prefs);
		// The reload shows that losing the 1k bet on nai (100000 - 1000) was written to the file
		// without an explicit Save.
		Assert.Equal(99000, PlayerPrefs.GetInt("Gold", 0));
	}

	[Fact]
	public void J13_Game2ShowsThanTaiAfterTheFirstOpen()
	{
		Shows(Player.Start("2"), "Result1: [ca]\nResult2: [bau]\nResult3: [nai]");
		Assert.DoesNotContain("ThanTai", Open(2, 4, 5));
		Shows(Open(2, 4, 5), "ThanTai: [ThanTai]", "Result1: [ga]\nResult2: [cua]\nResult3: [tom]");
		Assert.DoesNotContain("ThanTai", Do("click Xoc"));
	}

	[Fact]
	public void J14_BackKeyGoesHomeOrAsksToQuit()
	{
		Play("1", "key escape");
		Scene("Menu");
		Shows(Do("key escape"), "dialog: \"Bạn muốn thoát trò chơi?\" [Đồng Ý] [Không]");
		Assert.DoesNotContain("dialog:", Do("dialog no"));
		Assert.False(Engine.quit);
		Do("key escape", "dialog yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public async Task J15_TheServersAnswerSetsTheDice()
	{
		// Port 0 lets the OS pick an unused port. It is released again so the server can bind it.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		using var server = Process.Start(new ProcessStartInfo("dotnet", "DiceServer.dll " + port + " 4") { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory });
		try
		{
			// This blocks until the server prints its first line, so the game's requests go out
			// only after the server has started.
			server.StandardOutput.ReadLine();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Play("1", "click Xoc", "wait 2.5");
			Assert.True(Dice.Result.Count(face => face == 3) >= 2);
			string line = "";
			// A null line means the server's output has ended. WaitAsync throws if a line takes
			// more than 10 s.
			while (line != null && !line.StartsWith("add_device: device " + AndroidJavaObject.DeviceId))
				line = await server.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(10));
			Assert.NotNull(line);
		}
		finally
		{
			// The server is killed even when an assertion fails, so it never outlives the test.
			server.Kill();
		}
	}

	[Fact]
	public void J16_TweenDemosMove()
	{
		Shows(Play("Basics", "wait 0.98"), "CubeA: [cube] at (-2.00, 2.00, 0.00)");
		Shows(Do("wait 0.3"), "CubeB: [cube] at (-1.40, 1.40, 0.00)");
		Shows(Play("Sequences", "wait 1.98"), "Cube: [cube] at (4.00, 2.00, 0.00) turned (0.00, 135.00, 0.00) scaled (1.00, 0.20, 1.00)");
		Shows(Do("wait 0.5"), "Cube: [cube] at (3.00, 2.00, 0.00) turned (0.00, 135.00, 0.00) scaled (1.00, 0.60, 1.00)");
	}
}
