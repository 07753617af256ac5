/*
 * Tests the lobby's features end to end for a guest or a Facebook test user, through the LobbyTest
 * setup. Each test queues the replies its feature needs, enters the lobby, clicks by object name,
 * then checks labels, row states, the balance, and the requests in the server log.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lobby's jobs: top bar, levels, daily bonus, friends and gifts, the login prompt, activity badges.</summary>
public class LobbyTests : LobbyTest
{
	/// <summary>
	/// The bonus for day 2: two rows of 15 prizes and VIP rates for the sign-in.
	/// </summary>
	const string DayBonus = "<root><playersignin day=\"2\" dayBonus=\"500,1000,1500,2000,2500,3000,3500,4000,4500,5000,6000,7000,8000,9000,10000\""
		+ " dayBonus2=\"5000,10000,15000,20000,25000,30000,35000,40000,45000,50000,60000,70000,80000,90000,100000\" pid2=\"wheel_299\" price2=\"$2.99\"/>"
		+ "<signMega><vip name=\"VIP 0\" rate=\"1\" lv=\"0\"/><vip name=\"VIP 1-2\" rate=\"1.5\" lv=\"1,2\"/></signMega></root>";

	[Fact]
	public void TheTopBarCountsTheBalanceUpAndItsButtonsOpenTheirViews()
	{
		EnterLobby();
		Assert.Equal("Scence", Application.loadedLevelName);
		Assert.Equal("$2,000", Bar.GoldNum.text);
		Assert.Equal("8", Bar.GensNum.text);
		Assert.True(Bar.PigObj.activeSelf);
		Assert.True(Bar.DiamObj.activeSelf);

		Control.m_DBMgr.m_LvDB.F_SetPlayerPoint(2400);
		Player.RunSeconds(1);
		// The balance label counts up: one second after the balance goes from 2000 to 2400, it
		// shows 2,100, and by five seconds it shows 2,400.
		Assert.Equal("$2,100", Bar.GoldNum.text);
		Player.RunSeconds(4);
		Assert.Equal("$2,400", Bar.GoldNum.text);

		foreach (var (button, alert) in new[] { ("OnClickPig", "PigCoins"), ("OnClickBaoXiang", "CollectMission"), ("OnClickGiftsSystem", "GiftsSystem") })
		{
			Click("GoldGiftsFriendBox", button);
			Assert.NotNull(GameObject.Find(alert));
			Click(alert, "F_ClosedAlert");
			Assert.False(Control.m_AlertMgr.F_IsHasAlert());
		}
		Click("GoldGiftsFriendBox", "OnClickBuy");
		Click("GoldGiftsFriendBox", "OnClickBuyDiam");
		// Each of the two buy buttons logs one click_shop event. Splitting on the event gives one
		// more piece than there are matches.
		Assert.Equal(2, Log.Split("getEventTrack(click_shop").Length - 1);
	}

	[Fact]
	public void ALevelsButtonGetsItsPackAndEntersThatLevel()
	{
		// Zips the Mission1 resources as Mission2.zip into the replies folder, which the server
		// then hands out as the second level's pack.
		ZipFile.CreateFromDirectory(Path.Combine(AppContext.BaseDirectory, "Resources", "Mission1"), Path.Combine(Replies, "Mission2.zip"));
		// Each pass enters the lobby again: Mission_1 is Mission2, with 9 lines and icons 4 to 6,
		// and Mission_0 is Mission1, with 25 lines and icons 1 to 3.
		foreach (var (button, lines, icons) in new[] { ("Mission_1", "9 LINES", "4,5,6"), ("Mission_0", "25 LINES", "1,2,3") })
		{
			EnterLobby();
			Assert.Equal("Mission2", View<MissionItem_pre>("Mission_1").NameLab.text);
			Click(button, "OnClick");
			Player.RunSeconds(1);
			GameConsole_pre console = View<GameConsole_pre>("GameConsole");
			Assert.Equal(lines, console.PlayLine.text);
			Assert.All(console.Slots_5_3Pre.GetComponentsInChildren<UISprite>(), icon => Assert.Contains(icon.spriteName, icons.Split(',')));
		}
		Assert.Contains("server: Mission2.zip", Log);
	}

	[Fact]
	public void TheDailyBonusShowsTheRunSpinsTheWheelAndPays()
	{
		Reply("dayBonus", DayBonus);
		Reply("collect", "<root><collect bonus=\"2000\" vipBonus=\"1.5\"/></root>");
		EnterLobby();
		DayBonusNew_pre bonus = View<DayBonusNew_pre>("DayBouns2");
		DayBonusItem_pre[] days = bonus.First.GetComponentsInChildren<DayBonusItem_pre>();
		// On day 2 the first two days are collected and the third is the one to collect.
		Assert.Equal(new[] { true, true, false, false, false }, days.Select(d => d.Collected.enabled));
		Assert.Equal(new[] { "DefaultBgFirst", "DefaultBg", "CanCollectBg", "DefaultBg", "DefaultBg" }, days.Select(d => d.BackGround.spriteName));
		// Entry 14 is the fifteenth prize of dayBonus, 10000, shown with a separator.
		Assert.Equal("10,000", bonus.TurntableList[14].text);
		Assert.True(bonus.Effs[0].activeSelf);

		Click("DayBouns2", "OnClickSpin");
		Player.RunSeconds(16);
		Assert.Contains("server: collect type=1", Log);
		// The reply's bonus of 2000 times its vipBonus of 1.5 gives 3000.
		Assert.Equal("3,000", bonus.AllBonusText.text);
		// The wheel ends at -(3600 + 360 - 72) = -3888 degrees, within one degree. That is eleven
		// full turns less three steps of 24°, since 15 prizes share 360° at 24° each and 2000 sits
		// at index 3 of dayBonus.
		Assert.Equal(-(3600 + 360 - 3 * 24), bonus.TurntablePre.localEulerAngles.z, 1.0);

		Click("DayBouns2", "OnClickCollect");
		// Collecting adds the 3000 to the 2000 balance, which the top bar shows five seconds
		// later.
		Assert.Equal(5000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Player.RunSeconds(5);
		Assert.Equal("$5,000", Bar.GoldNum.text);
		Assert.True(bonus.Second.activeSelf);
		Assert.Equal("SPIN FOR $2.99", bonus.Price2B.text);
	}

	[Fact]
	public void TheFriendsListComesFromFacebookAndTheServer()
	{
		Reply("friendSort", FriendSort);
		EnterLobby(facebook: true);
		Click("GoldGiftsFriendBox", "OnClickFriend");
		Player.RunSeconds(1);
		// The Facebook ids of the friends, and the logged-in account 1001 as aid, go with
		// friendSort.
		Assert.Matches("server: friendSort .*fbIds=2001,2002,2003 ", Log);
		Assert.Matches("server: friendSort .*aid=1001 ", Log);
		// Of the two friends in the friendSort reply, only 2001 carries play="1", and only Ann is
		// listed, at level 12.
		Assert.Equal(new[] { "Ann" }, Texts<FriendListBox_pre>("InviteFriend", box => box.NameLab));
		Assert.Equal(new[] { "12" }, Texts<FriendListBox_pre>("InviteFriend", box => box.LevelLab));
		Assert.Equal("2001", View<FriendListBox_pre>("sort_0").Icon.spriteName);
	}

	[Fact]
	public void GiftsToFriendsKeepTheDailyLimit()
	{
		Reply("friendSort", FriendSort);
		Reply("getSendGifts", SendGifts);
		Reply("getSendGifts.3", "<root><sendgifts now=\"5\" max=\"5\"/></root>");
		Reply("sendGifts", "<root><sendgifts now=\"5\" max=\"5\"/></root>");
		EnterLobby(facebook: true);
		Click("GoldGiftsFriendBox", "OnClickGiftsSystem");
		Player.RunSeconds(2);
		FriendSystem_pre friends = View<FriendSystem_pre>("GiftsSystem");
		Click("GiftsSystem", "OnClickSendGifts");
		Player.RunSeconds(1);
		Assert.Equal("You can send 5 gifts a day. Sent today: 3.", friends.GiftStartMsg.text);

		Click("GiftsSystem", "OnClickGiftsStart");
		GiftsInfo_pre[] rows = friends.GiftsListRoot.GetComponentsInChildren<GiftsInfo_pre>();
		Assert.Equal(new[] { "Ann", "Bob", "Cid" }, rows.Select(r => r.NameLab.text));
		// Sent 3 of 5, so only two rows start ticked. Adding a third (Invite_2) is refused until a
		// row is unticked.
		Assert.Equal(new[] { true, true, false }, rows.Select(r => r.YesBtn.gameObject.activeSelf));
		Click("Invite_2", "OnClickAdd");
		Assert.False(rows[2].YesBtn.gameObject.activeSelf);
		Click("Invite_0", "OnClickYes");
		Click("Invite_2", "OnClickAdd");
		Assert.Equal("You can still send 0 gifts today.", friends.GiftMsg.text);

		Click("GiftsSystem", "OnClickGifts");
		Player.RunSeconds(1);
		// With Ann unticked and Cid added, the ids sent are those of Bob and Cid.
		Assert.Matches("server: sendGifts .*ids=10003,10004 ", Log);
		Assert.True(friends.GiftsEndPanel.activeSelf);
		Click("GiftsSystem", "OnClickGiftsClose");
		Player.RunSeconds(1);
		Assert.Equal(5, Control.m_DBMgr.m_BagDB.V_DayNowSendGifts);
		Assert.False(friends.SendGiftsBtn.activeSelf);
	}

	[Fact]
	public void InvitesAndGiftRequestsGoThroughFacebookAndTheServer()
	{
		Reply("friendSort", FriendSort);
		Reply("inviteFriend", "<root><invite num=\"3\" plg=\"3000\"/></root>");
		Reply("getGiftInfo", "<root><giftinfo num=\"2\"/></root>");
		Reply("isSendGift", "<root><cansend value=\"1\"/></root>");
		Reply("sendFriendGift", "<root><send num=\"3\"/></root>");
		EnterLobby(facebook: true);
		Click("GoldGiftsFriendBox", "OnClickGiftsSystem");
		Player.RunSeconds(2);
		Click("GiftsSystem", "OnClickInviteFriend");
		Player.RunSeconds(1);
		Assert.Matches("server: inviteFriend .*fbIds=2001,2002,2003 ", Log);
		Assert.True(View<FriendSystem_pre>("GiftsSystem").InviteEndPanel.activeSelf);
		// The plg attribute of the invite reply becomes the new balance, 3000.
		Assert.Equal(3000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Click("GiftsSystem", "F_ClosedAlert");

		Click("GoldGiftsFriendBox", "OnClickGift");
		Player.RunSeconds(1);
		Assert.Equal("SendGiftsBut", View<SendGift_pre>("SendGift").SendBG.spriteName);
		Click("SendGift", "OnClickSend");
		Player.RunSeconds(1);
		Assert.Matches("server: sendFriendGift .*fbIds=2001,2002,2003 ", Log);

		Environment.SetEnvironmentVariable("FB_TEST_FRIENDS", null);
		// With no Facebook friends left, a second Send makes no second sendFriendGift request.
		Click("SendGift", "OnClickSend");
		Player.RunSeconds(1);
		Assert.Single(Log.Split('\n'), line => line.StartsWith("server: sendFriendGift "));
	}

	[Fact]
	public void ReceivedGiftsAreListedAndCollected()
	{
		Reply("getAllGift", "<root>" + Bag + "</root>");
		Reply("getAllGift.2", "<root><win><bag id=\"12\" type=\"8\" num=\"1,000\" name=\"Daily\" fbid=\"0\" time=\"06-02\"/></win></root>");
		Reply("getGift", "<root><gift id=\"11\" coins=\"5000\" plg=\"7000\"/></root>");
		EnterLobby(sections: Bag);
		Assert.Equal(new[] { "5,000", "1,000" }, Texts<BagInfo_pre>("CheckBag", row => row.BagNums));
		Assert.Equal(new[] { "Ann", "Daily" }, Texts<BagInfo_pre>("CheckBag", row => row.BagSendName));

		// Collecting Ann's gift sends its gift id 11, sets the balance to the reply's plg of 7000,
		// and reloads the list, which now holds one row.
		Click("bag_0", "OnClickYes");
		Player.RunSeconds(2);
		Assert.Matches("server: getGift .*gid=11 ", Log);
		Assert.Equal(7000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.Equal(new[] { "1,000" }, Texts<BagInfo_pre>("CheckBag", row => row.BagNums));
	}

	[Fact]
	public void AGuestOpeningTheFriendsGetsTheLoginPrompt()
	{
		Reply("friendSort", FriendSort);
		EnterLobby();
		Click("GoldGiftsFriendBox", "OnClickFriend");
		Player.Frame();
		Assert.NotNull(GameObject.Find("InviteFriend"));
		Assert.Equal("Log in with Facebook to play with your friends!", GameObject.Find("FacebookLogin").GetComponentsInChildren<UILabel>().Single().text);
		Assert.DoesNotContain("server: friendSort", Log);

		// The test user is set before OnClickLogin, so the prompt's login completes within the
		// click.
		Environment.SetEnvironmentVariable("FB_TEST_USER", "1001");
		Click("FacebookLogin", "OnClickLogin");
		Assert.True(FB.IsLoggedIn);
		Assert.Contains("facebook: login 1001", Log);
		Click("FacebookLogin", "OnClickClose");
		Click("InviteFriend", "OnClickClose");
		Click("GoldGiftsFriendBox", "OnClickFriend");
		Player.RunSeconds(1);
		Assert.Equal(new[] { "Ann" }, Texts<FriendListBox_pre>("InviteFriend", box => box.NameLab));
		Assert.Matches("server: friendSort .*aid=1001 ", Log);
		// Escape closes the friends view. The gift button still opens SendGift afterwards.
		Input.Press(KeyCode.Escape);
		Player.Frame();
		Assert.Null(GameObject.Find("InviteFriend"));
		Click("GoldGiftsFriendBox", "OnClickGift");
		Assert.NotNull(GameObject.Find("SendGift"));
	}

	[Fact]
	public void ActivityBadgesShowTheirOfferCountDownAndOpenTheirInfo()
	{
		// The art is in place before login, so the badge shows at once.
		string art = Path.Combine(Application.persistentDataPath, "Res", "active", "101_back.png");
		Directory.CreateDirectory(Path.GetDirectoryName(art));
		File.WriteAllBytes(art, new byte[0]);
		EnterLobby(sections: Activity);
		ActivityPanel_pre panel = View<ActivityPanel_pre>("Activity_0");
		Assert.Equal("panel/1_back.png", panel.MySprite.spriteName);
		Assert.Equal("$500,000", panel.MyLab.text);
		Assert.Contains("server: first.png", Log);

		TruBo_pre badge = View<TruBo_pre>("TruBo");
		Assert.True(badge.Father.activeSelf);
		Assert.Equal("2X BONUS", badge.Title.text);
		TimeSpan left = TimeSpan.Parse(badge.CoolDown.text);
		Player.RunSeconds(2);
		// The countdown label falls by exactly the two seconds that were run.
		Assert.Equal(left - TimeSpan.FromSeconds(2), TimeSpan.Parse(badge.CoolDown.text));

		Click("TruBo", "OnClick");
		// Clicking the badge opens ActiveInfo with the offer's text.
		Assert.Equal("A limited-time offer is on: don't miss it!", View<AlertMsg_pre>("ActiveInfo").m_Text.text);
	}
}
