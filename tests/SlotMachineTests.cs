using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The slot machine of the "Game" scene: bets, spins, auto spin, free spins and the board.</summary>
public class SlotMachineTests : GameTest
{
	static GameConsole_pre Console { get { return GameObject.Find("GameConsole").GetComponent<GameConsole_pre>(); } }
	static SlotsMachineDB Slots { get { return Control.m_DBMgr.m_slotsDB; } }

	static string[] Reels()
	{
		// Fifteen sprites read in child order, one for each icon position.
		return Console.Slots_5_3Pre.GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray();
	}

	static string[] WinLines()
	{
		return Console.SlotsWinLineMgr.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
	}

	void Spin(float seconds = 5)
	{
		// Releasing right after the press makes a single spin, and the default five seconds cover
		// the reels stopping.
		Click("GameConsole", "OnClickSpin");
		Click("GameConsole", "OnClickedSpinRelease");
		Player.RunSeconds(seconds);
	}

	/// <summary>
	/// Counts logged spin requests; the trailing space in the pattern keeps only the spin action
	/// itself.
	/// </summary>
	int SpinRequests { get { return Regex.Matches(Log, "server: spin ").Count; } }

	[Fact]
	public void EnteringTheLevelShowsItsArtBalanceBetAndLines()
	{
		EnterLevel();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("slots", GameObject.Find("BackGroundImg").GetComponent<UISprite>().spriteName);
		Assert.Equal("$2,000", Console.GoldNum.text);
		Assert.Equal("1", Console.Bet.text);
		Assert.Equal("25", Console.TotalBet.text);
		Assert.Equal("25 LINES", Console.PlayLine.text);
		Assert.Equal(15, Reels().Length);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	[Fact]
	public void TheLevelStartsOnItsSavedBet()
	{
		// The saved entry puts level 1 on bet 5, so the total bet is 5 × 25 = 125.
		PlayerPrefs.SetString("V_MissionInfo", "1:5");
		EnterLevel();
		Assert.Equal("5", Console.Bet.text);
		Assert.Equal("125", Console.TotalBet.text);
	}

	[Fact]
	public void BetButtonsStepThroughTheLevelsBetsAndStopAtTheBounds()
	{
		EnterLevel();
		// Four presses of add go 1 → 2 → 5 → 10 and stay at 10, the highest bet. Minus is then
		// pressed four times to return to 1.
		string[] bets = new[] { "OnClickAdd", "OnClickAdd", "OnClickAdd", "OnClickAdd" }.Select(click => { Click("GameConsole", click); return Console.Bet.text; }).ToArray();
		Assert.Equal(new[] { "2", "5", "10", "10" }, bets);
		Assert.Equal("250", Console.TotalBet.text);
		Assert.Equal("MAX BET", Console.BetTitle.text);
		for (int i = 0; i < 4; i++) Click("GameConsole", "OnClickMinus");
		Assert.Equal("1", Console.Bet.text);
		Assert.Equal("25", Console.TotalBet.text);
		Click("GameConsole", "OnClickMaxBet");
		Assert.Equal("10", Console.Bet.text);
	}

	[Fact]
	public void ASpinShowsTheRepliesIconsLinesWinAndBalance()
	{
		EnterLevel();
		Spin();
		Assert.Matches("server: spin .*line=25", Log);
		// A space is appended to the log so that bet=1 must end there; bet=10 would not match.
		Assert.Matches("server: spin .*bet=1 ", Log + " ");
		Assert.Matches("server: spin .*sid=1", Log);
		Assert.Equal("7,3,2,7,4,1,7,5,2,6,2,3,1,4,5".Split(','), Reels());
		Assert.Equal(new[] { "line 2: 3 x 7 $75" }, WinLines());
		Assert.Equal("$75", Console.SlotsRewardMgr.m_WinLab.text);
		// The stored balance changes as soon as the reply is read, but the gold label only catches
		// up after six more seconds.
		Assert.Equal(2050, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.Equal("spin", Console.SpinBG.spriteName);
		Player.RunSeconds(6);
		Assert.Equal("$2,050", Console.GoldNum.text);

		// A reply with no lines and no win empties the win lines and clears the win label; plg
		// 2025 is 2050 - 25.
		Reply("spin", "<root><result icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"\" win=\"0\" special=\"\" plg=\"2025\"/></root>");
		Spin();
		Assert.Empty(WinLines());
		Assert.Equal(string.Empty, Console.SlotsRewardMgr.m_WinLab.text);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	[Fact]
	public void ASpinWithoutEnoughCoinsTakesTheNotEnoughCoinsPath()
	{
		EnterLevel();
		// An error reply in place of a result sets the balance to its msg value, 10. It also flags
		// not enough money and opens the shop.
		Reply("spin", "<root><error id=\"20001\" msg=\"10\"/></root>");
		Spin();
		Assert.True(Slots.V_NotEnoughMoney);
		Assert.Equal(10, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.NotNull(GameObject.Find("Shop").GetComponent<Shop_pre>());
		Assert.Equal(0, Slots.V_LastWin);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	[Fact]
	public void AutoSpinRunsItsCountAndStopEndsIt()
	{
		EnterLevel();
		// Holding spin without a release for over a second opens the auto spin choices.
		Click("GameConsole", "OnClickSpin");
		Player.RunSeconds(1.1f);
		Assert.True(Console.AutoSpinPlane.activeSelf);
		Click("GameConsole", "OnClick5");
		Assert.False(Console.AutoSpinPlane.activeSelf);
		Assert.Equal("5", Console.AutoSpinNum.text);
		Player.RunSeconds(16);
		// After 16 seconds of the five spins, one to three remain. The label shows one more than
		// the field, so 2 left reads "3".
		int left = Slots.V_AutoSpinNum;
		Assert.InRange(left, 1, 3);
		Assert.Equal((left + 1).ToString(), Console.AutoSpinNum.text);
		// Pressing spin during auto spin stops it without a further request. With 2 left, 3
		// requests were made, and the following 8 seconds add none.
		Spin(8);
		int spins = SpinRequests;
		Assert.Equal(5 - left, spins);
		Player.RunSeconds(8);
		Assert.Equal(spins, SpinRequests);
		Assert.False(Console.AutoSpinNum.enabled);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	[Fact]
	public void FreeSpinsStartFromTheirPopupRunAndEndInThePopupOfTheirTotal()
	{
		string win = "<root><result icons=\"7,3,2,7,4,1,7,5,2,6,2,3,1,4,5\" line=\"2,7,3,75\" win=\"75\" special=\"\" ";
		// The first reply awards 3 free spins. The next three each use one and carry the running
		// free total in freerst: 75, 150, 225.
		Reply("spin.1", "<root><result icons=\"9,3,2,7,9,1,7,5,9,6,2,3,1,4,5\" line=\"0,9,0_4_8,50\" win=\"50\" special=\"\" plg=\"2025\" free=\"3\" newfree=\"3\"/></root>");
		Reply("spin.2", win + "plg=\"2100\" free=\"2\" freerst=\"3,75\"/></root>");
		Reply("spin.3", win + "plg=\"2175\" free=\"1\" freerst=\"3,150\"/></root>");
		Reply("spin.4", win + "plg=\"2250\" freerst=\"3,225\"/></root>");
		EnterLevel();
		Spin(4.5f);
		Assert.Equal("3", GameObject.Find("NewFreeSpin").GetComponent<NewFreeSpin_pre>().FreeNumLab.text);
		Assert.Equal("spinFree", Console.SpinBG.spriteName);
		Player.RunSeconds(3);
		// Free spins wait on the popup: after three more seconds there is still only one request.
		Assert.Equal(1, SpinRequests);
		Click("NewFreeSpin", "OnClickStart");
		Player.RunSeconds(15);
		Assert.Equal(4, SpinRequests);
		Assert.Equal("225", GameObject.Find("FreeSpinEnd").GetComponent<FreeSpinEnd_pre>().CoinLab.text);
		Assert.Equal("225", GameObject.Find("FreeBonusAllLab").GetComponent<UILabel>().text);
		Assert.Equal("spinFree", Console.SpinBG.spriteName);
		Click("FreeSpinEnd", "OnClickClose");
		Player.RunSeconds(8);
		Assert.Null(GameObject.Find("FreeSpinEnd"));
		Assert.False(Slots.V_FirstEndFreeSpin);
		Assert.Equal("spin", Console.SpinBG.spriteName);
		// After the end popup, the win label keeps the last free spin's $75 rather than the 225
		// total.
		Assert.Equal("$75", Console.WinNum.text);
	}

	[Fact]
	public void TheInfoBoardOpensTheLevelsTable()
	{
		EnterLevel();
		Click("PlayTableMgr", "OnClickPlayTable");
		UISprite page = GameObject.Find("Page").GetComponent<UISprite>();
		Assert.Equal("PlayTable1", page.spriteName);
		// The spin button is disabled while the table is open and comes back when it closes.
		Assert.Equal("spinNot", Console.SpinBG.spriteName);
		Click("PlayTable", "OnClickRight");
		Assert.Equal("PlayTable2", page.spriteName);
		Click("MissionGroup_BG", "OnClick");
		Assert.Null(GameObject.Find("PlayTable"));
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}
}
