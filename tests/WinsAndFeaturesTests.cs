/*
 * Reaches each slot feature by setting the spin or other server reply that calls for it and
 * spinning through the console. Each test then follows the popup, scene or label the feature
 * shows, and checks balances against the reply's plg. Level features need LevelSettings to write
 * the first level's SlotsSet.xml before EnterLevel reads it. Popups are found by the GameObject
 * named after their EM_AlertStyle member. A spin on bet 1 costs 25, so a reply's plg is usually
 * 1975 plus its win.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The slot machine's wins and features, each reached by spinning on a reply that calls for it.</summary>
public class WinsAndFeaturesTests : GameTest
{
	static GameConsole_pre Console { get { return GameObject.Find("GameConsole").GetComponent<GameConsole_pre>(); } }
	static SlotsMachineDB Slots { get { return Control.m_DBMgr.m_slotsDB; } }
	static LevelDB Level { get { return Control.m_DBMgr.m_LvDB; } }

	/// <summary>
	/// The default icons, the same fifteen the spin tests of the slot machine read back.
	/// </summary>
	const string Icons = "7,3,2,7,4,1,7,5,2,6,2,3,1,4,5";

	/// <summary>A spin reply: the icons, the win lines, the win, the balance after it and any more attributes.</summary>
	static string SpinReply(string line, int win, long plg, string more = "", string icons = Icons)
	{
		// special is always empty, and more is pasted in as raw attribute text, so it must be
		// valid XML.
		return "<root><result icons=\"" + icons + "\" line=\"" + line + "\" win=\"" + win + "\" special=\"\" plg=\"" + plg + "\" " + more + "/></root>";
	}

	/// <summary>The first level's machine settings, as a level's downloaded resource pack would have them.</summary>
	void LevelSettings(string settings)
	{
		// The file goes where a downloaded pack for Mission1 would sit under persistentDataPath.
		// The directory is created if missing and the file is overwritten.
		string pack = Path.Combine(Application.persistentDataPath, "Res", "Mission1");
		Directory.CreateDirectory(pack);
		File.WriteAllText(Path.Combine(pack, "SlotsSet.xml"), "<root><SlotPanel slotPanel=\"0\"/>" + settings + "</root>");
	}

	void Spin(float seconds = 5)
	{
		Click("GameConsole", "OnClickSpin");
		Click("GameConsole", "OnClickedSpinRelease");
		Player.RunSeconds(seconds);
	}

	/// <summary>
	/// Looks the popup up by name, so it returns null once no object has that name.
	/// </summary>
	static GameObject Alert(EM_AlertStyle style) { return GameObject.Find(style.ToString()); }

	static T View<T>(EM_AlertStyle style) where T : class { return Alert(style).GetComponent<T>(); }

	/// <summary>Runs frames until the alert has gone, for at most a few seconds of the clock (the win popups close on a timer of the clock).</summary>
	static void RunUntilClosed(EM_AlertStyle style)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Sleeping 5 ms per frame lets real time pass. The 6-second limit ends the loop even if
		// the popup stays, leaving the next assertion to fail.
		while (Alert(style) != null && clock.Elapsed.TotalSeconds < 6)
		{
			Player.Frame();
			System.Threading.Thread.Sleep(5);
		}
	}

	// ---- 1. big and mega win ---------------------------------------------------------------

	[Fact]
	public void AMegaWinCountsUpAndCloses()
	{
		// A win of 1000 against a cost of 25 is 40 times the cost and brings the mega popup; plg
		// 2975 = 1975 + 1000.
		Reply("spin", SpinReply("2,7,3,1000", 1000, 2975));
		EnterLevel();
		Spin(4.5f);
		MageWinPopEff_pre mega = View<MageWinPopEff_pre>(EM_AlertStyle.MageWinEff);
		Player.RunSeconds(1);
		// One second in, the count-up is still between 1 and 999; three seconds later it reads the
		// full 1,000.
		Assert.InRange(float.Parse(mega.WinNum.text, System.Globalization.NumberStyles.Number), 1, 999);
		Player.RunSeconds(3);
		Assert.Equal("1,000", mega.WinNum.text);
		RunUntilClosed(EM_AlertStyle.MageWinEff);
		Assert.Null(Alert(EM_AlertStyle.MageWinEff));
		Player.RunSeconds(4);
		Assert.Equal("spin", Console.SpinBG.spriteName);
		Assert.Equal("$2,975", Console.GoldNum.text);
	}

	[Theory]
	[InlineData(225, null)]
	[InlineData(250, EM_AlertStyle.BigWinEff)]
	public void TheWinPopupGoesByTheWinAgainstTheSpinsCost(int win, EM_AlertStyle? popup)
	{
		// 225 is 9 × 25 and shows no popup, while 250 is 10 × 25 and shows the big win.
		// m_BigWinShow follows whether a popup showed.
		Reply("spin", SpinReply("2,7,3," + win, win, 1975 + win));
		EnterLevel();
		Spin(5);
		Assert.Equal(popup == EM_AlertStyle.BigWinEff, Alert(EM_AlertStyle.BigWinEff) != null);
		Assert.Equal(popup == EM_AlertStyle.MageWinEff, Alert(EM_AlertStyle.MageWinEff) != null);
		Assert.Equal(popup != null, Slots.m_BigWinShow);
	}

	// ---- 2. level up and rank --------------------------------------------------------------

	[Fact]
	public void ALevelUpShowsTheNewLevelAndItsBonusAndCountsItUp()
	{
		// isLvlUp makes the game ask for levelUp. Its reply sets level 2, point 7050 = 2050 + the
		// 5000 bonus, and a bet list whose highest bet, 20, the popup shows.
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "isLvlUp=\"1\""));
		Reply("levelUp", "<root><player level=\"2\" point=\"7050\" exp=\"0\" maxexp=\"300\" bets=\"1,2,5,10,20\"/><levelup bonus=\"5000\"/></root>");
		EnterLevel();
		Spin(5);
		Assert.Contains("server: levelUp", Log);
		CountLevel_pre count = View<PlayerLvUp_pre>(EM_AlertStyle.PlayerLvUp).CountLevel;
		// The counter's labels are filled one frame after the popup opens.
		Player.Frame();
		Assert.Equal("LEVEL 2!", count.TitleLab.text);
		Assert.Equal("5,000", count.LabBonus.text);
		Assert.Equal("20", count.LabBet.text);
		Assert.Equal(new[] { "1", "2" }, new[] { count.LabLevel[0].text, count.LabLevel[4].text });
		Player.RunSeconds(3);
		Click("CountLevel", "OnClickClose");
		Assert.Null(Alert(EM_AlertStyle.PlayerLvUp));
		Player.RunSeconds(4);
		Assert.Equal("$7,050", Console.GoldNum.text);
	}

	[Fact]
	public void AFirstPlaceTheSpinTookShowsItsRankAndClosingItTellsAboutTheRanking()
	{
		// Substring(6) drops the six characters of "<root>" from the spin reply, so the achieves
		// element sits inside the same root.
		Reply("spin", "<root><achieves><achieve type=\"5\" isFirst=\"true\"/></achieves>" + SpinReply("2,7,3,75", 75, 2050).Substring(6));
		EnterLevel();
		Spin(5);
		AddRank_pre rank = GameObject.Find("AddRank").GetComponent<AddRank_pre>();
		Assert.True(rank.EffList[4].activeSelf);
		// V_ClickTop1 takes the achievement's type, 5.
		Assert.Equal(5, Control.m_DBMgr.m_SettingDB.V_ClickTop1);
		Click("AddRank", "OnClickClose");
		Assert.False(rank.EffList[4].activeSelf);
		Assert.Equal("You reached the top of the ranking!", View<AlertMsg_pre>(EM_AlertStyle.topRankInfo).m_Text.text);
	}

	// ---- 3. double or nothing --------------------------------------------------------------

	[Fact]
	public void AWinCanBeDoubledAndTheBalanceFollowsTheReply()
	{
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "wm=\"1\""));
		// A won double pays twice the 75 stake: 150 shows, and the balance goes from 2050 to 2050
		// + 75 = 2125.
		Reply("wm", "<root><result wm=\"true\"/></root>");
		EnterLevel();
		Spin(6);
		Assert.True(Console.BtnDouble.activeSelf);
		Click("GameConsole", "OnClickDouble");
		Click("DoubleGame", "OnClick1");
		Player.RunSeconds(0.6f);
		Assert.Matches("server: wm .*type=1", Log);
		Assert.Equal("150", View<DoubleGame_pre>(EM_AlertStyle.DoubleGame).StakeLab.GetComponent<UILabel>().text);
		Player.RunSeconds(2);
		Assert.Null(Alert(EM_AlertStyle.DoubleGame));
		Assert.Equal(2125, Level.V_GetNowPoint);
		Player.RunSeconds(4);
		Assert.Equal("$2,125", Console.GoldNum.text);
	}

	[Fact]
	public void ALostDoubleTakesTheWinBackAndDecliningChangesNothing()
	{
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "wm=\"1\""));
		Reply("wm", "<root><result wm=\"false\"/></root>");
		EnterLevel();
		Spin(6);
		Click("GameConsole", "OnClickDouble");
		// Closing the offer sends no wm request and keeps 2050. A lost pick after the next spin
		// takes the 75 back: 2050 - 75 = 1975.
		Click("DoubleGame", "OnClickClose");
		Assert.Null(Alert(EM_AlertStyle.DoubleGame));
		Assert.DoesNotContain("server: wm", Log);
		Assert.Equal(2050, Level.V_GetNowPoint);
		Spin(6);
		Click("GameConsole", "OnClickDouble");
		Click("DoubleGame", "OnClick0");
		Player.RunSeconds(0.6f);
		Assert.Equal("LOST!", View<DoubleGame_pre>(EM_AlertStyle.DoubleGame).ResultLab.GetComponent<UILabel>().text);
		Player.RunSeconds(2);
		Assert.Equal(1975, Level.V_GetNowPoint);
		Assert.Equal("$1,975", Console.GoldNum.text);
	}

	[Fact]
	public void TheDoubleWinOfferShowsItsTimeAndOpensItsInfo()
	{
		Reply("getAllPreferential", "<root><preferential><activity id=\"101\" type=\"13\" eff=\"2\" countTime=\"3661\"/></preferential></root>");
		EnterLevel();
		Player.RunSeconds(11);
		WinDouble_pre badge = GameObject.Find("WinDouble").GetComponent<WinDouble_pre>();
		Assert.True(badge.Father.activeSelf);
		Player.RunSeconds(3);
		// countTime 3661 seconds is 1 h 1 min 1 s. After the further seconds of frames, the
		// countdown reads 01:01 or 01:00 minutes, and the pattern allows both.
		Assert.Matches(@"^01:0[01]:\d\d$", badge.CoolDown.text);
		Click("WinDouble", "OnClick");
		Assert.Equal("A limited-time offer is on: don't miss it!", View<AlertMsg_pre>(EM_AlertStyle.ActiveInfo).m_Text.text);
	}

	// ---- 4. jackpots ---------------------------------------------------------------------------

	[Fact]
	public void JackpotPointsFillTheBarAndAWonJackpotPays()
	{
		LevelSettings("<OneJackPot oneJackPot=\"OneJackPot\" JackPotType=\"0\"/>");
		// The first spin's play data sends two jackpot points to the bar. Once they land, the bar
		// stands at half and the pending positions are cleared.
		Reply("spin.1", SpinReply("2,7,3,75", 75, 2050, "play=\"29:5_10_100,500,1000_3-50,8-20\""));
		// The second spin wins a jackpot of 600: 2050 - 25 + 75 + 600 = 2700.
		Reply("spin.2", SpinReply("2,7,3,75", 75, 2700, "play=\"29:0_10_100,500,1000__2_600\""));
		EnterLevel();
		OneJackPotBar_pre bar = Console.SlotsRewardMgr.OneJackPotBar;
		Assert.True(bar.gameObject.activeInHierarchy);
		Spin(4);
		Assert.Equal(2, bar.GetComponentsInChildren<OneJackPotPoint_pre>().Length);
		Player.RunSeconds(5);
		Assert.Empty(bar.GetComponentsInChildren<OneJackPotPoint_pre>());
		Assert.Equal(0.5f, bar.DiamondSlide.sliderValue, 3);
		Assert.Empty(Slots.V_OneJackPotPos);
		Assert.Equal("spin", Console.SpinBG.spriteName);
		Spin(5);
		Assert.Equal("JACKPOT! You won $600!", View<AlertMsg_pre>(EM_AlertStyle.OneJackPotBonus).m_Text.text);
		Click("OneJackPotBonus", "OnClickOK");
		Player.RunSeconds(1);
		// Confirming the jackpot resets the bar's major value to $0.00.
		Assert.Equal("$0.00", bar.MajorValue.text);
		Player.RunSeconds(5);
		Assert.Equal("spin", Console.SpinBG.spriteName);
		Assert.Equal("$2,700", Console.GoldNum.text);
	}

	[Fact]
	public void TheDoubleJackpotsPickGoesWithTheNextSpin()
	{
		LevelSettings("<OneJackPot oneJackPot=\"OneJackPot\" doubleJackPot=\"16\"/>");
		// Icon 16 in the first position matches the level's doubleJackPot setting and opens the
		// pick.
		Reply("spin", SpinReply("", 0, 1975, "", "16,3,2,7,4,1,7,5,2,6,2,3,1,4,5"));
		EnterLevel();
		Spin(5);
		Click("DoubleJackPot", "OnClick2");
		Assert.Null(Alert(EM_AlertStyle.DoubleJackPot));
		Player.RunSeconds(2);
		Spin();
		// The pick is not a request of its own; it is sent as selJackpot on the next spin.
		Assert.Matches("server: spin .*selJackpot=2", Log);
	}

	[Fact]
	public void FiveOfAKindShowsItsIcon()
	{
		// The icons put a 7 at indexes 0, 3, 6, 9 and 12 for a win of 150; plg 2125 = 1975 + 150.
		Reply("spin", SpinReply("2,7,5,150", 150, 2125, "", "7,3,2,7,4,1,7,5,2,7,2,3,7,4,5"));
		EnterLevel();
		Spin(5);
		AllIconSame_pre same = View<AllIconSame_pre>(EM_AlertStyle.AllIconSame);
		// The icon is set one frame after the popup opens.
		Player.Frame();
		Assert.Equal("7", same.IconImg.spriteName);
		Assert.True(same.FaceBookObj.activeSelf);
		Click("AllIconSame", "OnClickClose");
		Assert.Null(Alert(EM_AlertStyle.AllIconSame));
		Player.RunSeconds(1);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	// ---- 5. bonus games ----------------------------------------------------------------------

	[Fact]
	public void AnEndedRaceShowsItsRankAndPaysItsBonusOnce()
	{
		// reward 50000 plus vipMore 5000 gives the 55,000 total, and rank 2 marks the second of
		// three rows as the player's. plg 57000 = 2000 + 55000.
		Reply("getRaceReward", "<root><raceend id=\"7\" rank=\"2\" reward=\"50000\" vipMore=\"5000\" mission=\"Mission1\" onlyRank=\"0\" rankNum=\"3\" plg=\"57000\"/></root>");
		EnterLevel();
		Player.RunSeconds(11);
		EndHasBonus_pre end = View<EndHasBonus_pre>(EM_AlertStyle.RaceEndIsWin);
		Assert.True(end.Bonus.activeSelf);
		Assert.Equal("55,000", end.AllBonus.text);
		Assert.Equal(new[] { "1", "2", "3" }, end.ListRoot.GetComponentsInChildren<EndRankInfo_pre>().Select(row => row.RankLab.text).ToArray());
		Assert.True(end.ListRoot.GetComponentsInChildren<EndRankInfo_pre>()[1].Mine.activeSelf);
		Click("RaceEndIsWin", "OnClickShowBonus2");
		// Escape after the bonus click closes the popup. The stored race end info is then cleared,
		// so the bonus is paid only once.
		Input.Press(KeyCode.Escape);
		Player.Frame();
		Player.RunSeconds(4);
		Assert.Null(Alert(EM_AlertStyle.RaceEndIsWin));
		Assert.Null(Control.m_DBMgr.m_RaceDB.V_GetRaceEndInfo);
		Player.RunSeconds(3);
		Assert.Equal("$57,000", Console.GoldNum.text);
	}

	[Fact]
	public void AFullCollectBarPaysItsBonus()
	{
		LevelSettings("<Diamonds bar=\"WalletBar\" point=\"coin\"/>");
		// A zero-win spin leaves 1975, and the bar's bonus of 500 brings it to 2475.
		Reply("spin", SpinReply("", 0, 2475, "play=\"22:3_2,7_1000_2_2_500_500\""));
		EnterLevel();
		Spin(5);
		DiamondBonus_Pre bonus = View<DiamondBonus_Pre>(EM_AlertStyle.DiamondBonus);
		Assert.Equal("500", bonus.BonusLab.text);
		Click("DiamondBonus", "OnClickClose");
		Assert.Null(Alert(EM_AlertStyle.DiamondBonus));
		Player.RunSeconds(5);
		Assert.Equal("$2,475", Console.GoldNum.text);
	}

	[Fact]
	public void AFullGeniesBarLeadsToTheMiniGameAndBackWithItsPrize()
	{
		LevelSettings("<Diamonds bar=\"GeniesBar\" point=\"genie\"/>");
		// The genies play data loads the MiniGame scene within the spin's five seconds. The mini
		// game's win of 3000 makes plg 4975 = 1975 + 3000.
		Reply("spin", SpinReply("", 0, 1975, "play=\"41:2,7_2_2_1\""));
		Reply("miniGame", "<root><result win=\"3000\" plg=\"4975\"/></root>");
		EnterLevel();
		Spin(5);
		Assert.Equal("MiniGame", Application.loadedLevelName);
		Assert.True(Control.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame);
		Click("MiniGameView", "OnClickPlay");
		Player.RunSeconds(0.6f);
		Assert.Matches("server: miniGame .*sid=1", Log);
		Assert.Equal("$3,000", GameObject.Find("MiniGameView").GetComponent<MiniGame_pre>().WinLab.text);
		Click("MiniGameView", "OnClickBack");
		Player.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		// Back in Game, the pending mini game prize reads 0, and the gold label reaches 4975 two
		// seconds later.
		Assert.Equal(0, Control.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet);
		Player.RunSeconds(2);
		Assert.Equal("$4,975", Console.GoldNum.text);
	}

	[Fact]
	public void MovedWildsPlayTheirAnimationBeforeTheSpinEnds()
	{
		// The play data puts wild animations on the reels. The win label stays empty while they
		// run and shows $75 once they have gone, 3.5 seconds later.
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "play=\"23:1,2_6,7\""));
		EnterLevel();
		Spin(4);
		NtoNWildSon_pre wild = Console.Slots_5_3Pre.GetComponentInChildren<NtoNWildSon_pre>();
		Assert.NotNull(wild);
		Assert.True(wild.Eff.activeSelf);
		Assert.Equal(string.Empty, Console.SlotsRewardMgr.m_WinLab.text);
		Player.RunSeconds(3.5f);
		Assert.Null(Console.Slots_5_3Pre.GetComponentInChildren<NtoNWildSon_pre>());
		Assert.Equal("$75", Console.SlotsRewardMgr.m_WinLab.text);
	}

	[Fact]
	public void ADroppedBoxJoinsTheCollectMission()
	{
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "dropBox=\"box_1\""));
		EnterLevel();
		Spin(5);
		AddCollectMis_pre drop = View<AddCollectMis_pre>(EM_AlertStyle.DropCollectMis);
		Player.Frame();
		Assert.Equal("box", drop.MySprite1.spriteName);
		Click("DropCollectMis", "OnClickCollect");
		// Collecting moves the popup to its third step, and it closes itself within 3.5 seconds.
		Assert.True(drop.Third.activeSelf);
		Player.RunSeconds(3.5f);
		Assert.Null(Alert(EM_AlertStyle.DropCollectMis));
	}

	[Fact]
	public void TheLevelsSpecialRuleShowsOnEntryAndFades()
	{
		// A ShowSpec image shows its rule on entry and blocks spinning. It fades within 3 seconds
		// and clears V_SpecShowImg, and spin returns 1.5 seconds later.
		LevelSettings("<ShowSpec img=\"Rule1\"/>");
		EnterLevel();
		Assert.NotNull(Alert(EM_AlertStyle.SpecRuleShow));
		Assert.Equal("spinNot", Console.SpinBG.spriteName);
		Player.RunSeconds(3);
		Assert.Null(Alert(EM_AlertStyle.SpecRuleShow));
		Assert.Equal(string.Empty, Slots.V_SpecShowImg);
		Player.RunSeconds(1.5f);
		Assert.Equal("spin", Console.SpinBG.spriteName);
	}

	[Fact]
	public void APropsTipsShowUntilTickedAway()
	{
		// The player owns two wild props. The first wild click shows the tips, and ticking
		// OnClickShow before closing stores V_WildTips = 1, so the next click shows no tips.
		Reply("loading", File.ReadAllText(Path.Combine(Replies, "loading.xml")).Replace("</root>", "<props><prop id=\"1001\" num=\"2\"/></props></root>"));
		EnterLevel();
		Click("SlotPropPanel", "OnClickWild");
		PropTips_pre tips = View<PropTips_pre>(EM_AlertStyle.PropTips);
		Assert.True(tips.WildObj.activeSelf);
		Click("PropTips", "OnClickShow");
		Click("PropTips", "OnClickClose");
		Assert.Null(Alert(EM_AlertStyle.PropTips));
		Assert.Equal(1, Control.m_DBMgr.m_SettingDB.V_WildTips);
		Click("SlotPropPanel", "OnClickWild");
		Assert.Null(Alert(EM_AlertStyle.PropTips));
		// Picking the wild does not use it yet: the count stays 2, and the spin request carries
		// the FIXED item id.
		Assert.Equal("2", Console.SlotPropPanel.WildNum.text);
		Spin();
		Assert.Matches("server: spin .*prop=" + (int)EM_ItemID.FIXED, Log);
	}

	// ---- 6. labels from the string table ---------------------------------------------------

	[Fact]
	public void ALabelShowsItsStringTableTextOrTheTextItIsGiven()
	{
		Reply("spin", SpinReply("2,7,3,75", 75, 2050, "wm=\"1\""));
		EnterLevel();
		Spin(6);
		Click("GameConsole", "OnClickDouble");
		Player.Frame();
		DoubleGame_pre game = View<DoubleGame_pre>(EM_AlertStyle.DoubleGame);
		// The result label has string table id 81010, so it shows that table's text. The stake
		// label's -1 means no id, so it shows the 75 it is given.
		Assert.Equal(81010, game.ResultLab.LabStrId);
		Assert.Equal("Pick a card: double your win or lose it!", game.ResultLab.GetComponent<UILabel>().text);
		Assert.Equal(-1, game.StakeLab.LabStrId);
		Assert.Equal("75", game.StakeLab.GetComponent<UILabel>().text);
	}
}
