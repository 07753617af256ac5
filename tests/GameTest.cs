using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// The game as ./play runs it: the server stand-in on a free port of 127.0.0.1 with its default
/// replies (a copy each test may change), a fresh profile, and the host's first scene.
/// </summary>
public abstract class GameTest : PlayerTest, IDisposable
{
	protected readonly string Replies = Directory.CreateTempSubdirectory("replies").FullName;
	readonly HttpListener m_Server;
	readonly StringWriter m_Log = new StringWriter();

	/// <summary>What the game logged and the server stand-in logged of the requests, so far.</summary>
	protected string Log { get { lock (m_Log) return m_Log.ToString(); } }

	protected GameTest()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "replies")))
			File.Copy(file, Path.Combine(Replies, Path.GetFileName(file)));
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Console.SetError(TextWriter.Synchronized(m_Log));
		m_Server = SlotServer.Start(port, Replies);
		Environment.SetEnvironmentVariable("SLOT_SERVER", "127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("FB_TEST_USER", null);
		Application.persistentDataPath = Directory.CreateTempSubdirectory("profile").FullName;
		PlayerPrefs.Reload();
		FB.Logout();
	}

	public void Dispose() { m_Server.Close(); }

	/// <summary>Makes the server answer action with this reply.</summary>
	protected void Reply(string action, string xml) { File.WriteAllText(Path.Combine(Replies, action + ".xml"), xml); }

	protected static ControlManager Control { get { return ViewBase.m_ControlMgr; } }

	/// <summary>Starts the game and runs it until the login screen is up.</summary>
	protected void StartGame(float seconds = 1)
	{
		Host.Start();
		Player.RunSeconds(seconds);
	}

	/// <summary>Logs in as a guest on a fresh profile and runs until the first level is up.</summary>
	protected void EnterLevel()
	{
		StartGame();
		Click("UserLoginMgr", "OnClickGuestLogin");
		Player.RunSeconds(3.5f);
	}

	/// <summary>Sends a message to an active object by name, as a click does, and runs a frame.</summary>
	protected static void Click(string objectName, string message)
	{
		GameObject.Find(objectName).SendMessage(message);
		Player.Frame();
	}
}
