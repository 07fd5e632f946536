/*
 * Plays the LAN mode in three ways. Two separate example processes find each other on one free
 * loopback port. An in-process host is joined by a raw TcpClient that sends a one-line JSON hello.
 * An in-process guest connects to a bare TcpListener that accepts it and then closes. The process
 * test paces both players by typing into their standard input and polling their captured output,
 * while the other two drive frames directly and poll game state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.Networking;
using Xunit;

// The LAN game: robot against robot between two players on this machine
public class LanTests
{
	// a player: a process of the example, typed to through its standard input
	class Player : IDisposable
	{
		/// <summary>
		/// Each player gets its own prefs file in the temp folder, named by a fresh Guid, so two
		/// players never share saved state and the test can read the winner's file afterwards.
		/// </summary>
		public string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");
		Process process;
		StringBuilder output = new StringBuilder();

		public Player(int port)
		{
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
			psi.Environment["PLAYERPREFS_FILE"] = prefs;
			psi.Environment["NETWORK_PORT"] = port.ToString();
			process = Process.Start(psi);
			// Output lines arrive on a reader thread, so every append here and every read through
			// Output holds the same lock.
			process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
		}

		public string Output { get { lock (output) return output.ToString(); } }

		public void type(params string[] commands) { foreach (string c in commands) process.StandardInput.WriteLine(c); }

		// types a command and waits for its screen
		public void step(string command)
		{
			// Counting prompts first lets the loop below tell a new prompt from ones already
			// printed. The loop polls every 20 ms for at most 300 rounds, about six seconds, and
			// stops once a new "\n> " has appeared and the output ends in a blank line; on timeout
			// it returns without error.
			int prompts = Regex.Matches(Output, "\n> ").Count;
			type(command);
			for (int i = 0; i < 300 && !(Regex.Matches(Output, "\n> ").Count > prompts && Output.EndsWith("\n\n")); i++) Thread.Sleep(20);
		}

		public bool waitFor(string text, int seconds)
		{
			// Polls ten times a second for seconds*10 rounds; the return checks once more so text
			// that arrives at the last moment still counts.
			for (int i = 0; i < seconds * 10 && !Output.Contains(text); i++) Thread.Sleep(100);
			return Output.Contains(text);
		}

		/// <summary>
		/// Takes the last winner printed; with none printed yet, indexing m[-1] throws.
		/// </summary>
		public int winner { get { MatchCollection m = Regex.Matches(Output, "winner: player (\\d)"); return int.Parse(m[m.Count - 1].Groups[1].Value); } }

		/// <summary>
		/// Kill can throw if the process has already ended, so that is ignored.
		/// </summary>
		public void Dispose() { try { process.Kill(); } catch (Exception) { } }
	}

	static int freePort()
	{
		// Port 0 lets the OS pick an unused port; the listener is stopped so a player process can
		// bind it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void TwoRobotsPlayToTheEnd()
	{
		int port = freePort();
		using Player host = new Player(port);
		host.type("key Alpha4", "click 300 150", "button host");
		// The guest is started only once the host shows it is waiting.
		Assert.True(host.waitFor("[lanGameWaiting]", 30));
		using Player guest = new Player(port);
		guest.type("button changeHero", "key Alpha4", "click 300 150", "button join");
		// Up to 90 rounds: the host is typed to without waiting while the guest waits for its
		// screen, which paces both; the loop ends once both show the final conclusion.
		for (int i = 0; i < 90 && !(host.Output.Contains("[finalConclusion]") && guest.Output.Contains("[finalConclusion]")); i++)
		{
			host.type("wait 1");
			guest.step("wait 1");
		}
		Assert.Contains("canvas lan opening: 上吧！紫数学！ | 上吧！幻月！", host.Output);
		Assert.Contains("canvas lan opening: 上吧！幻月！ | 上吧！紫数学！", guest.Output);
		// Each side numbers itself, so a host winner of 1 must be a guest winner of 2 and the
		// reverse.
		Assert.Equal(3 - host.winner, guest.winner);
		Player won = host.winner == 1 ? host : guest;
		Assert.Contains("robot (laugh)", won.Output);
		Assert.Contains("robot (sad)", (won == host ? guest : host).Output);
		won.step("click 640 360");
		Assert.Contains("<score>10</score>", File.ReadAllText(won.prefs));
	}

	[Fact]
	public void HostWaitsForTheGuestAfterItsMove()
	{
		Host host = Game.start();
		host.scene.lanManager.networkPort = freePort();
		host.run("key Alpha4");
		host.run("click 300 150");
		Assert.Contains("[lanGameWaiting]", host.run("button host"));
		using TcpClient guest = new TcpClient("localhost", host.scene.lanManager.networkPort);
		new StreamWriter(guest.GetStream()) { AutoFlush = true }.WriteLine("{\"guestFaceId\":2}");
		// Runs up to 3000 frames until the host's board exists and it has moved, seen as fewer
		// than 16 pieces; five more seconds with an unchanged count then show it waits for player
		// 2.
		for (int i = 0; i < 3000 && (GameStatus.mainMatrix == null || Game.pieces() == 16); i++) { Thread.Sleep(1); host.frame(); }
		int left = Game.pieces();
		host.wait(5);
		Assert.Equal(left, Game.pieces());
		Assert.Contains("turn: player 2", host.screen());
	}

	[Fact]
	public void GuestThatLosesTheHostGoesToLostConnection()
	{
		TcpListener lanHost = new TcpListener(IPAddress.Loopback, 0);
		lanHost.Start();
		Host guest = Game.start();
		guest.scene.lanManager.networkPort = ((IPEndPoint)lanHost.LocalEndpoint).Port;
		Assert.Contains("[lanGamePrepare]", guest.run("click 300 150"));
		Assert.Contains("[lanGameWaiting]", guest.run("button join"));
		// Disposing the accepted client at the end of this block drops the connection, and
		// stopping the listener leaves nothing to reconnect to.
		using (TcpClient c = lanHost.AcceptTcpClient())
		{
			for (int i = 0; i < 300 && !NetworkClient.active; i++) { Thread.Sleep(10); guest.frame(); }
			Assert.True(NetworkClient.active);
		}
		lanHost.Stop();
		for (int i = 0; i < 300 && GameStatus.currentSceneState != sceneState.lostConnection; i++) { Thread.Sleep(10); guest.frame(); }
		Assert.Contains("robot (nervous): 网络断开了……", guest.screen());
		Assert.False(NetworkClient.active);
		Assert.Contains("[battleMenu]", guest.run("click 1000 50"));
	}
}
