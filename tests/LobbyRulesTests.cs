/*
 * Tests narrower lobby rules on top of LobbyTest: the daily bonus run, a failed collect, a guest's
 * gift system, the daily gift limit under select-all, and an activity badge that waits for its
 * art. SignIn builds daily bonus replies for any day. Each test enters the lobby and reads views
 * by name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the lobby's jobs rest on.</summary>
public class LobbyRulesTests : LobbyTest
{
	static string SignIn(int day)
	{
		// Fifteen prizes from 100 to 1500 in steps of 100, used for both bonus rows.
		string prizes = string.Join(",", Enumerable.Range(1, 15).Select(i => (i * 100).ToString()));
		return "<root><playersignin day=\"" + day + "\" dayBonus=\"" + prizes + "\" dayBonus2=\"" + prizes + "\" pid2=\"wheel_299\" price2=\"$2.99\"/></root>";
	}

	[Fact]
	public void TheDailyBonusAndTheBagOpenOnlyWhenTheServerSaysSo()
	{
		EnterLobby();
		Assert.Matches("server: dayBonus ", Log);
		Assert.False(Control.m_AlertMgr.F_IsHasAlert());
	}

	[Fact]
	public void AFullRunOffersItsLastDayAgain()
	{
		Reply("dayBonus", SignIn(6));
		EnterLobby();
		DayBonusItem_pre[] days = View<DayBonusNew_pre>("DayBouns2").First.GetComponentsInChildren<DayBonusItem_pre>();
		// Day 6 still shows five day items: four collected, and the fifth offered again with
		// CanCollectBg.
		Assert.Equal(new[] { true, true, true, true, false }, days.Select(d => d.Collected.enabled));
		Assert.Equal("CanCollectBg", days[4].BackGround.spriteName);
	}

	[Fact]
	public void AFailedCollectLeavesTheWheelStill()
	{
		Reply("dayBonus", SignIn(1));
		EnterLobby();
		DayBonusNew_pre bonus = View<DayBonusNew_pre>("DayBouns2");
		Click("DayBouns2", "OnClickSpin");
		// No collect reply is queued, so the collect fails. After 16 seconds the wheel is still at
		// 0°, the bonus text is empty and the balance stays 2000.
		Player.RunSeconds(16);
		Assert.Equal(0f, bonus.TurntablePre.localEulerAngles.z);
		Assert.Equal(string.Empty, bonus.AllBonusText.text);
		Assert.Equal(2000, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
	}

	[Fact]
	public void AGuestsGiftSystemShowsOnlyTheBag()
	{
		EnterLobby();
		Click("GoldGiftsFriendBox", "OnClickGiftsSystem");
		Player.RunSeconds(1);
		FriendSystem_pre friends = View<FriendSystem_pre>("GiftsSystem");
		Assert.True(friends.NoFBPanel.activeSelf);
		Assert.False(friends.FBPanel.activeSelf);
		Assert.True(friends.NoBagNoticeNoFb.activeSelf);
		Assert.Matches("server: getAllGift ", Log);
		// A guest gets the no-Facebook panel and its empty-bag notice. The gifts are requested,
		// but the friends are not.
		Assert.DoesNotMatch("server: friendSort ", Log);
	}

	[Fact]
	public void SelectAllTicksNoMoreThanTheDaysSendsLeft()
	{
		Reply("friendSort", FriendSort);
		Reply("getSendGifts", SendGifts);
		EnterLobby(facebook: true);
		Click("GoldGiftsFriendBox", "OnClickGiftsSystem");
		Player.RunSeconds(2);
		Click("GiftsSystem", "OnClickSendGifts");
		Player.RunSeconds(1);
		Click("GiftsSystem", "OnClickGiftsStart");
		FriendSystem_pre friends = View<FriendSystem_pre>("GiftsSystem");
		GiftsInfo_pre[] rows = friends.GiftsListRoot.GetComponentsInChildren<GiftsInfo_pre>();

		Click("GiftsSystem", "OnClickGiftsSelectAll");
		// With 3 of 5 sent, 2 sends are left and rows 0 and 1 start ticked. The first SelectAll
		// clears all rows, so the text says 2 are left.
		Assert.Equal(new[] { false, false, false }, rows.Select(r => r.YesBtn.gameObject.activeSelf));
		Assert.Equal("You can still send 2 gifts today.", friends.GiftMsg.text);
		Click("GiftsSystem", "OnClickGiftsSelectAll");
		// The second SelectAll ticks rows only while sends remain, so just the first two are
		// ticked and 0 are left.
		Assert.Equal(new[] { true, true, false }, rows.Select(r => r.YesBtn.gameObject.activeSelf));
		Assert.Equal("You can still send 0 gifts today.", friends.GiftMsg.text);
	}

	[Fact]
	public void TheActivityBadgeWaitsForItsArt()
	{
		EnterLobby(sections: Activity);
		TruBo_pre badge = View<TruBo_pre>("TruBo");
		// Without its art file the badge stays hidden.
		Assert.False(badge.Father.activeSelf);

		string art = Path.Combine(Control.m_DBMgr.V_ResPath, "active", "101_back.png");
		Directory.CreateDirectory(Path.GetDirectoryName(art));
		File.WriteAllBytes(art, new byte[0]);
		// The art file is written after login, and within 10 seconds the badge shows it.
		Player.RunSeconds(10);
		Assert.True(badge.Father.activeSelf);
	}
}
