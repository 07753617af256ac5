using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// A returning player in the lobby ("Scence"): a level-12 player with 2,000 coins and 8 gems, the
/// pig and the diamond shop open, two levels (the second's pack to download), one propaganda box,
/// and Facebook's test user 1001 with three friends (used only when the player logs in with
/// Facebook).
/// </summary>
public abstract class LobbyTest : GameTest
{
	protected const string Bag = "<win><bag id=\"11\" type=\"3\" num=\"5,000\" name=\"Ann\" fbid=\"2001\" time=\"06-01\"/><bag id=\"12\" type=\"8\" num=\"1,000\" name=\"Daily\" fbid=\"0\" time=\"06-02\"/></win>";
	protected const string Activity = "<preferential><activity id=\"101\" type=\"8\" countTime=\"3605\"/></preferential>";
	protected const string SendGifts = "<root><sendgifts now=\"3\" max=\"5\"><gift id=\"1\"/><friend id=\"10002\" fbid=\"2001\" name=\"Ann\"/><friend id=\"10003\" fbid=\"2002\" name=\"Bob\"/><friend id=\"10004\" fbid=\"2003\" name=\"Cid\"/></sendgifts></root>";
	protected const string FriendSort = "<root><friends><friend fbid=\"2001\" level=\"12\" play=\"1\"/><friend fbid=\"2003\" level=\"3\"/></friends></root>";

	protected LobbyTest()
	{
		Environment.SetEnvironmentVariable("FB_TEST_NAME", "Zoe");
		Environment.SetEnvironmentVariable("FB_TEST_FRIENDS", "2001:Ann,2002:Bob,2003:Cid");
	}

	protected static GoldGiftsFriendBox_pre Bar { get { return View<GoldGiftsFriendBox_pre>("GoldGiftsFriendBox"); } }

	/// <summary>The view of an open alert (or a scene object) by name.</summary>
	protected static T View<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string[] Texts<T>(string alert, Func<T, UILabel> label) where T : Component
	{
		return GameObject.Find(alert).GetComponentsInChildren<T>().Select(row => label(row).text).ToArray();
	}

	/// <summary>
	/// Logs in (as a guest, or with Facebook as the test user) with the loading reply carrying
	/// these sections, and runs until the lobby is up.
	/// </summary>
	protected void EnterLobby(bool facebook = false, string sections = "")
	{
		PlayerPrefs.SetInt("V_NewIfNoviceTips_000", 1);
		Reply("loading", "<root><game version=\"1.2\" server=\"$SERVER\" fbapp=\"\" fbfans=\"\" desc=\"\"/>"
			+ "<player level=\"12\" point=\"2000\" diam=\"8\" bag=\"2\"/><ctrls><ctrl id=\"9\" level=\"5\"/><ctrl id=\"11\" level=\"6\"/></ctrls>"
			+ "<missions><mission id=\"1\" name=\"Mission1\" icon=\"1,2,3\" openRule=\"25\" lastUseBet=\"1\"/>"
			+ "<mission id=\"2\" name=\"Mission2\" icon=\"4,5,6\" openRule=\"9\" downUrl=\"http://$SERVER/slot/Mission2.zip\"/></missions>"
			+ "<propagandas><propaganda id=\"1\" type=\"4\" imgAdd=\"http://$SERVER/slot/first.png\" coins=\"500000\"/></propagandas>"
			+ sections + "</root>");
		StartGame();
		if (facebook)
		{
			Environment.SetEnvironmentVariable("FB_TEST_USER", "1001");
			Click("UserLoginMgr", "OnClickFBLogin");
		}
		else
		{
			Click("UserLoginMgr", "OnClickGuestLogin");
		}
		Player.RunSeconds(3);
	}
}
