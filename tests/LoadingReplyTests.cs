/*
 * Tests the parsing of server replies into the DBManager stores. One loading reply carries every
 * section at once, and each store is then read back. A second test feeds a notenough error reply
 * to a later request and checks the balance and the offer settings it leaves in SettingDB.
 */
using UnityEngine;
using Xunit;

/// <summary>The sections of the version check's reply, each parsed into its store.</summary>
public class LoadingReplyTests : GameTest
{
	[Fact]
	public void EachSectionOfTheLoadingReplyReachesItsStore()
	{
		Reply("loading", @"<root>
  <game version=""1.2"" server=""$SERVER"" fbapp="""" fbfans="""" desc=""a|b""/>
  <account id=""42"" name=""Ann""/>
  <player level=""3"" point=""12345"" diam=""7"" bets=""5,1,2""/>
  <missions><mission id=""1"" name=""Mission1"" icon=""1,2,3"" openRule=""25"" lastUseBet=""1""/><mission id=""2"" name=""Mission2"" icon=""1,2"" openRule=""9"" freeTime=""3""/></missions>
  <shop id=""3"" desc=""deals""><item pid=""coins_1"" goldNum=""10000"" giveNum=""11000"" needMoney=""$0.99""/></shop>
  <diams><diam pid=""diam_1"" num=""10"" price=""$0.99""/></diams>
  <mall pid=""wild_5"" propId=""1001"" num=""5"" diam=""10""/>
  <mall pid=""double_5"" propId=""1002"" num=""5"" diam=""8""/>
  <vip lv=""2""/>
  <win><bag id=""11"" type=""3"" num=""5,000"" name=""Ann"" fbid=""1000123"" time=""today""/></win>
  <props><prop id=""1001"" num=""4""/></props>
  <ctrls><ctrl id=""11"" level=""3""/><ctrl id=""12"" level=""8""/></ctrls>
  <playersignin day=""2"" dayBonus=""500,1000"" pid2=""wheel_299""/>
</root>");
		// StartGame sends the loading request, and all stores are filled once it returns.
		StartGame();
		DBManager db = Control.m_DBMgr;
		Assert.Equal("42", db.m_SettingDB.V_UsedUserId);
		Assert.Equal(3, db.m_LvDB.V_Level);
		Assert.Equal(12345, db.m_LvDB.V_GetNowPoint);
		Assert.Equal(7, db.m_LvDB.V_GetNowDaim);
		// With bets="5,1,2", the smallest entry becomes the minimum bet and the largest the
		// maximum: 1 and 5.
		Assert.Equal(1, db.m_LvDB.V_MinBet);
		Assert.Equal(5, db.m_LvDB.V_MaxBet);
		Assert.Equal(9, db.m_MissionDB.F_GetChapterInfoByName("Mission2").OpenRule);
		Assert.Equal(3, db.m_MissionDB.F_GetChapterInfoByName("Mission2").FreeTime);
		// A mission not named in the reply comes back null, not as an empty entry.
		Assert.Null(db.m_MissionDB.F_GetChapterInfoByName("Mission3"));
		// The shop is read by an index starting at 1: index 1 gives the only item, coins_1.
		Assert.Equal("coins_1", db.m_ShopDB.F_GetItemByIndex(1).Pid);
		Assert.Equal(1, db.m_ShopDB.V_ShopItemNum);
		Assert.Equal("diam_1", db.m_ShopDB.F_GetDiamItemByIndex()[0].DiamPid);
		// F_GetPropItemByIndex takes the prop id, so 1002 finds the double_5 mall entry and its
		// diam of 8.
		Assert.Equal(8, db.m_ShopDB.F_GetPropItemByIndex(1002)[0].PropDiam);
		Assert.True(db.m_ShopDB.V_IfShopProp);
		Assert.Equal(2, db.m_VipDB.V_VipInfo.Lv);
		Assert.Equal(1, db.m_BagDB.V_BagInfoNum);
		Assert.Equal("Ann", db.m_BagDB.F_GetRankByIndex(0).SendName);
		Assert.Equal(4, db.m_LvDB.F_GetmPropNum(1001));
		// The player is level 3: ctrl 11 at level 3 reads true and ctrl 12 at level 8 reads false.
		Assert.True(db.m_LvDB.F_CtrlsInfo(11));
		Assert.False(db.m_LvDB.F_CtrlsInfo(12));
		Assert.Equal(2, db.m_LvDB.V_PlayerDayPayBonus.day);
		Assert.Equal("wheel_299", db.m_LvDB.V_PlayerDayPayBonus.Pid2);
	}

	[Fact]
	public void ANotEnoughCoinsReplySetsTheOfferAndTheBalance()
	{
		StartGame();
		// The error's msg of 150 becomes the new balance. The notenough attributes fill the offer
		// settings, and an ifAd of "0" reads as false.
		Reply("video777", @"<root><error id=""20001"" msg=""150""/><notenough id=""3"" ifShop=""1"" ifAd=""0"" ifRebate="""">
  <item info=""a"" points=""10"" coins=""150000"" prices=""1.99""/></notenough></root>");
		Control.m_DBMgr.m_LvDB.F_GetVideo777Info();
		Player.RunSeconds(1);
		SettingDB settings = Control.m_DBMgr.m_SettingDB;
		Assert.Equal(150, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.Equal(3, settings.V_NotEnoughCoinId);
		Assert.Equal(1, settings.V_IfShopFirst);
		Assert.False(settings.V_IfAd);
		// Pack coins are kept as strings, so the first pack reads "150000" with no formatting.
		Assert.Equal("150000", settings.F_GetNotEnoughCoinsByIndex().coins[0]);
	}
}
