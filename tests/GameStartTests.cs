/*
 * Tests the game from Host.Start to the login screen and on into a level or the lobby. Covered are
 * the version check, guest and Facebook login, the back key, and how server error ids become
 * alerts. Each test queues replies, starts the game, clicks by object name, and reads alert texts,
 * stores or the loaded level.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start of the game: version check, login, loading, the back key and server errors.</summary>
public class GameStartTests : GameTest
{
	/// <summary>
	/// Shared by tests that need a loading reply that passes the version check, with 2000 points
	/// and one mission.
	/// </summary>
	const string GoodLoading = "<root><game version=\"1.2\" server=\"$SERVER\" fbapp=\"\" fbfans=\"\" desc=\"\"/><player level=\"1\" point=\"2000\"/><missions><mission id=\"1\" name=\"Mission1\" icon=\"1,2,3\" openRule=\"25\" lastUseBet=\"1\"/></missions></root>";

	static UserLoginView View { get { return GameObject.Find("UserLoginView").GetComponent<UserLoginView>(); } }

	static string[] AlertTexts()
	{
		// Reads the text of every AlertMsg_pre under the alert manager, so generic message alerts
		// can be compared by their wording.
		return Control.m_AlertMgr.GetComponentsInChildren<AlertMsg_pre>().Select(a => a.m_Text.text).ToArray();
	}

	[Fact]
	public void StartChecksTheVersionThenShowsTheLoginPanel()
	{
		Host.Start();
		// The level switches to UserLogin at once, with the init panel up until the loading reply
		// comes in.
		Assert.Equal("UserLogin", Application.loadedLevelName);
		Assert.True(View.InitPanel.gameObject.activeSelf);
		Player.RunSeconds(1);
		Assert.Contains("server: loading", Log);
		Assert.False(View.InitPanel.gameObject.activeSelf);
		Assert.False(View.LoadingPanel.gameObject.activeSelf);
		Assert.Equal(2000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.False(Control.m_AlertMgr.F_IsHasAlert());
	}

	[Fact]
	public void TheVersionCheckReadsDottedVersionsWhateverTheLocale()
	{
		Reply("loading", GoodLoading.Replace("version=\"1.2\"", "version=\"1.15\""));
		CultureInfo culture = CultureInfo.CurrentCulture;
		// In de-DE the decimal separator is a comma, so the dotted reply version must still parse.
		// The original culture is restored in finally, even if the start fails.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			StartGame();
		}
		finally { CultureInfo.CurrentCulture = culture; }
		// Whatever the reply's version, the request itself carries v=1.2.
		Assert.Matches("server: loading .*v=1.2 ", Log);
		Assert.False(Control.m_AlertMgr.F_IsHasAlert());
	}

	[Fact]
	public void AFailedVersionCheckShowsErrInfoAndItsOkRetries()
	{
		// An error reply to loading shows the network message and leaves the init panel up.
		Reply("loading", "<root><error id=\"1001\"/></root>");
		StartGame();
		Assert.Equal(new[] { "Could not reach the server. Please try again." }, AlertTexts());
		Assert.True(View.InitPanel.gameObject.activeSelf);

		Reply("loading", GoodLoading);
		// OK on errInfo sends the loading request again, this time answered by the good reply.
		Click("errInfo", "OnClickOK");
		Player.RunSeconds(1);
		Assert.False(Control.m_AlertMgr.F_IsHasAlert());
		Assert.False(View.InitPanel.gameObject.activeSelf);
	}

	[Fact]
	public void GuestLoginOnAFreshProfileOpensTheFirstLevel()
	{
		StartGame();
		Click("UserLoginMgr", "OnClickGuestLogin");
		UISlider bar = View.LoadingPanel.prog_Load;
		Player.RunSeconds(1);
		// One second after the guest login, the bar stands between 0.75 and 1. The level is Game
		// two seconds later.
		Assert.InRange(bar.sliderValue, 0.75f, 1f);
		Player.RunSeconds(2);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Mission1", Control.m_DBMgr.m_slotsDB.V_NowMission.name);
		Assert.Equal(EM_AccoutStyle.Guest, Control.m_DBMgr.m_SettingDB.V_FBState);
	}

	[Fact]
	public void TheLoadingInfosAccountGoesWithTheNextRequest()
	{
		Reply("getLoadingInfo", "<root><account id=\"4321\"/></root>");
		EnterLevel();
		Click("GameConsole", "OnClickSpin");
		Click("GameConsole", "OnClickedSpinRelease");
		Player.RunSeconds(2);
		// The account id from getLoadingInfo is sent with the spin request that follows it.
		Assert.Matches("server: spin .* id=4321 ", Log);
	}

	[Fact]
	public void AReturningGuestGoesToTheLobby()
	{
		// With this preference set, a guest counts as returning and lands in the lobby (Scence),
		// not the first level.
		PlayerPrefs.SetInt("V_NewIfNoviceTips_000", 1);
		StartGame();
		Click("UserLoginMgr", "OnClickGuestLogin");
		Player.RunSeconds(3);
		Assert.Equal("Scence", Application.loadedLevelName);
	}

	[Fact]
	public void AGuestPastTheTutorialIsOfferedTheLoginThenGoesToTheLobby()
	{
		PlayerPrefs.SetInt("V_NewNoviceTips", 1);
		PlayerPrefs.SetString("V_TestInfo", "1");
		StartGame();
		Click("UserLoginMgr", "OnClickGuestLogin");
		Player.RunSeconds(2);
		Assert.NotNull(GameObject.Find("FacebookLogin"));
		Click("FacebookLogin", "OnClickClose");
		Player.RunSeconds(2);
		Assert.Equal("Scence", Application.loadedLevelName);
	}

	[Fact]
	public void AFacebookLoginTakesTheAccountIntoTheGame()
	{
		StartGame();
		// The variable must be set before the click, because the login completes within the click.
		// That is why the loading panel and the account are checked before any time runs.
		System.Environment.SetEnvironmentVariable("FB_TEST_USER", "777");
		Click("UserLoginMgr", "OnClickFBLogin");
		Assert.True(View.LoadingPanel.gameObject.activeSelf);
		Assert.Equal("777", Control.m_DBMgr.m_LvDB.V_FBAccount);
		Assert.True(Control.m_DBMgr.m_LvDB.V_IsFbLogin);
		Assert.Equal(EM_AccoutStyle.FaceBook, Control.m_DBMgr.m_SettingDB.V_FBState);
		Player.RunSeconds(3);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyShowsQuitAndClosesAnOpenAlert()
	{
		StartGame();
		Input.Press(KeyCode.Escape);
		Player.Frame();
		Assert.Equal(new[] { "Quit the game?" }, AlertTexts());
		// Escape with an alert open closes it with Cancel. The third Escape opens Quit again, and
		// its OK requests the quit.
		Input.Press(KeyCode.Escape);
		Player.Frame();
		Assert.False(Control.m_AlertMgr.F_IsHasAlert());
		Assert.Equal(EM_AlertRetVal.Cancel, Control.m_AlertMgr.V_getLastAlertRetVal);

		Input.Press(KeyCode.Escape);
		Player.Frame();
		Click("Quit", "OnClickOK");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void ServerErrorsShowTheAlertTheirIdMapsTo()
	{
		StartGame();
		Reply("video777", "<root><error id=\"50002\"/></root>");
		Control.m_DBMgr.m_LvDB.F_GetVideo777Info();
		Player.RunSeconds(1);
		Assert.Equal(new[] { "You have already collected this reward." }, AlertTexts());
		Click("errInfo", "OnClickOK");

		// Error 50002 maps to its own message, while 20004 opens no alert at all.
		Reply("video777", "<root><error id=\"20004\"/></root>");
		Control.m_DBMgr.m_LvDB.F_GetVideo777Info();
		Player.RunSeconds(1);
		Assert.Empty(AlertTexts());
	}

	[Fact]
	public void ATransportErrorShowsTheNetworkError()
	{
		// Closing the server before start makes the loading request fail, so the
		// network-connection alert shows.
		Dispose();
		StartGame();
		Assert.Contains("Please check your network connection.", AlertTexts());
	}
}
