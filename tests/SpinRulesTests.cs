/*
 * Works on SlotsMachineDB directly rather than through buttons. Lines and bets are set with its
 * setters, and spin replies are fetched with F_RandFromServer and read back through its getters.
 * SpinReply fixes special and a plg of 2000, so each test states only the fields it checks.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules of SlotsMachineDB that the spins rest on: lines, bets and the spin reply.</summary>
public class SpinRulesTests : GameTest
{
	static SlotsMachineDB Slots { get { return Control.m_DBMgr.m_slotsDB; } }

	void SpinReply(string result)
	{
		Reply("spin", "<root><result special=\"\" plg=\"2000\" " + result + "/></root>");
		// F_RandFromServer sends the request, and the following second of frames lets the reply be
		// read.
		Slots.F_RandFromServer();
		Player.RunSeconds(1);
	}

	[Fact]
	public void LinesWrapAroundAndTheCostIsLinesTimesBet()
	{
		EnterLevel();
		// Stepping lines up from 25 wraps to 1, and stepping down from 1 wraps to 25. One more
		// step down gives 24, and bet 2 then makes the cost 24 × 2 = 48.
		Slots.F_SetUseRuleLine(true);
		Assert.Equal(1, Slots.V_SelectRuleNum);
		Slots.F_SetUseRuleLine(false);
		Assert.Equal(25, Slots.V_SelectRuleNum);
		Slots.F_SetUseRuleLine(false);
		Slots.F_SetSlotsMult(true);
		Assert.Equal(24 * 2, Slots.V_PlayCost);
		Slots.F_SetMaxBet();
		Assert.Equal(25 * 10, Slots.V_PlayCost);
		// With 60 coins and 25 lines, bet 2 costs 50 and fits, while bet 5 would cost 125.
		// F_SetCanUseBet therefore lowers the bet from 10 to 2.
		Control.m_DBMgr.m_LvDB.F_SetPlayerPoint(60);
		Slots.F_SetCanUseBet();
		Assert.Equal(2, Slots.V_SelMult);
	}

	[Fact]
	public void TheSpinReplysLinesScattersAndFreeSpinsAreRead()
	{
		EnterLevel();
		// Line entries are split on '|' and kept in order, ids joined by '_' come back
		// comma-separated, and icons are indexed from 0.
		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"0,9,0_4_8|2,7,3,75\" win=\"75\"");
		Assert.Equal(EM_RewardStyle.multiGoldReward, Slots.V_RewardStyle);
		Assert.Equal(2, Slots.V_WinRuleNum);
		Assert.Equal(3, Slots.F_GetWinIconNumByLine(0));
		Assert.Equal("0,4,8", Slots.F_GetLineIdListByIndex(0));
		Assert.Equal("0", Slots.F_GetLineBonusByIndex(0));
		Assert.Equal("75", Slots.F_GetLineBonusByIndex(1));
		Assert.Equal("6", Slots.F_GetIconByIndex(5));

		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"2,7,3,75|0,9,0_4_8\" win=\"75\"");
		Assert.Equal("0,4,8", Slots.F_GetLineIdListByIndex(1));

		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"\" win=\"0\" free=\"5\" newfree=\"5\"");
		Assert.Equal(EM_RewardStyle.noReward, Slots.V_RewardStyle);
		Assert.Equal(5, Slots.V_FreeSpinNum);
		Assert.True(Slots.V_IsStartFreeSpin);

		// freerst ends the free spins: the count drops to 0 and its second value, 300, becomes the
		// end win.
		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"\" win=\"0\" freerst=\"5,300\"");
		Assert.Equal(0, Slots.V_FreeSpinNum);
		Assert.True(Slots.V_FirstEndFreeSpin);
		Assert.Equal(300, Slots.V_EndFreeWin);
	}

	[Fact]
	public void ARespinCountsFromTheReplysPlay()
	{
		EnterLevel();
		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"\" win=\"0\" play=\"21:2_3_1-3,4|2-8\"");
		Assert.Equal(2, Slots.V_RespinNum);
		SpinReply("icons=\"1,2,3,4,5,6,7,8,9,10,1,2,3,4,5\" line=\"\" win=\"0\"");
		// A reply without play sets the respin count back to -1.
		Assert.Equal(-1, Slots.V_RespinNum);
	}

	[Fact]
	public void AReplyWithoutAResultRefundsTheBetAndBlocksTheNextSpin()
	{
		EnterLevel();
		// The 25 taken before the spin is given back when the reply has no result, and the
		// not-enough-money flag blocks the next spin.
		Control.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-25);
		Reply("spin", "<root></root>");
		Slots.F_RandFromServer();
		Player.RunSeconds(1);
		Assert.True(Slots.V_NotEnoughMoney);
		Assert.Equal(2000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
	}
}
