/*
 * Tests what happens when a spin or request finds too few coins. A reply from the server with a
 * notenough section of three packs drives the flow: it opens the shop, the coins offer
 * (NotEnoughCoinsInfo) or the video offer (NotEnoughCoinsAd), in an order set by its ifShop, ifAd
 * and ifRebate flags. Each test queues replies with Reply, spins or calls the event directly, then
 * reads the open alerts through Alerts and clicks through them with Close.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>When the coins run out: the offers WebHelper opens, and coins for a rewarded video.</summary>
public class CoinsOfferTests : GameTest
{
	/// <summary>
	/// Builds a reply that pairs an error element with a notenough section. The flags go in as
	/// strings, so "0" and "1" reach the game as written. The three packs are fixed, so index 1 is
	/// always pack_2 with 500000 coins at 4.99.
	/// </summary>
	static string NotEnough(string ifAd, string ifShop, string ifRebate = "")
	{
		return "<root><error id=\"20001\" msg=\"10\"/><notenough id=\"3\" ifShop=\"" + ifShop + "\" ifAd=\"" + ifAd + "\" ifRebate=\"" + ifRebate + "\">"
			+ "<item info=\"pack_1\" points=\"10\" coins=\"150000\" prices=\"1.99\"/><item info=\"pack_2\" points=\"30\" coins=\"500000\" prices=\"4.99\"/>"
			+ "<item info=\"pack_3\" points=\"80\" coins=\"1500000\" prices=\"9.99\"/></notenough></root>";
	}

	/// <summary>The open alerts' names, bottom first.</summary>
	static string[] Alerts()
	{
		// Alerts are children of the alert manager. Only active children that carry an
		// AlertHandler count, so a closed alert that is still a child is not listed. The order is
		// child order.
		Transform alerts = Control.m_AlertMgr.transform;
		return Enumerable.Range(0, alerts.childCount).Select(alerts.GetChild).Where(t => t.gameObject.activeSelf && t.gameObject.GetComponents<AlertHandler>().Any()).Select(t => t.name).ToArray();
	}

	void Spin()
	{
		// Press and release are sent in that order, as a real tap would send them. The three
		// seconds let the spin request go out and its reply open any alert.
		Click("GameConsole", "OnClickSpin");
		Click("GameConsole", "OnClickedSpinRelease");
		Player.RunSeconds(3);
	}

	void Close(string alert, string message)
	{
		Click(alert, message);
		// One second gives the clicked alert time to close and the next alert time to open before
		// the test reads Alerts.
		Player.RunSeconds(1);
	}

	void WithTheVideoOffer()
	{
		// Adds ad and adCoins attributes to the default loading reply's player element. Call it
		// before EnterLevel, because the loading request goes out at start.
		Reply("loading", File.ReadAllText(Path.Combine(Replies, "loading.xml")).Replace("<player ", "<player ad=\"1\" adCoins=\"500\" "));
	}

	[Fact]
	public void ASpinWithTooFewCoinsOpensTheShopThenThePacksWhoseButtonsBuy()
	{
		EnterLevel();
		Reply("spin", NotEnough("0", "1"));
		Spin();
		// With ifAd 0 and ifShop 1, the shop comes first and the packs only appear after it
		// closes.
		Assert.Equal(new[] { "Shop" }, Alerts());
		Close("Shop", "OnClickClose");
		Assert.Equal(new[] { "NotEnoughCoinsInfo" }, Alerts());
		NotEnoughCoinBox_pre box = GameObject.Find("NotEnoughCoinsInfo").GetComponent<NotEnoughCoinBox_pre>();
		// Index 1 is the second pack: 500000 coins shown with thousands separators, and a price of
		// 4.99 shown with a "$ " prefix.
		Assert.Equal("500,000", box.CoinsList[1].text);
		Assert.Equal("$ 4.99", box.PricesList[1].text);
		Close("NotEnoughCoinsInfo", "OnClickGoto2");
		// OnClickGoto2 buys the second pack, so the purchase names pack_2. The log records a
		// payFail for it, and ShopPayEnd follows with OK as its return value.
		Assert.Matches("server: payFail .*pid=pack_2", Log);
		Assert.Equal(new[] { "ShopPayEnd" }, Alerts());
		Assert.Equal(EM_AlertRetVal.OK, Control.m_AlertMgr.V_getLastAlertRetVal);
	}

	[Fact]
	public void TooFewCoinsWithoutTheOffersPacksShowThePlainShopView()
	{
		EnterLevel();
		// The error comes without a notenough section, so the box has no packs to show and falls
		// back to its plain shop view.
		Reply("spin", "<root><error id=\"20001\" msg=\"10\"/></root>");
		Spin();
		Close("Shop", "OnClickClose");
		NotEnoughCoinBox_pre box = GameObject.Find("NotEnoughCoinsInfo").GetComponent<NotEnoughCoinBox_pre>();
		Assert.True(box.ShopView.activeSelf);
		Assert.False(box.FirstShopView.activeSelf);
	}

	[Fact]
	public void TheVideoButtonPlaysTheVideoAndTheServersReplyCreditsTheReward()
	{
		WithTheVideoOffer();
		// The plg attribute of the reply is the balance expected afterwards (2500).
		Reply("getADCoins", "<root><adcoins coins=\"500\" plg=\"2500\"/></root>");
		EnterLevel();
		// The 31 seconds of play pass before the VideoCoins button shows its SpeedUp marker. Its
		// label carries the 500 from adCoins.
		Player.RunSeconds(31);
		VideoCoins_pre video = GameObject.Find("VideoCoins").GetComponent<VideoCoins_pre>();
		Assert.True(video.SpeedUp.activeSelf);
		Assert.Equal("Watch a video and get 500 coins!", video.LabVideo.text);
		Click("VideoCoins", "OnClick");
		// The click opens NotEnoughCoinsAd, which the frame brings up before OnClickVideo is sent
		// to it.
		Player.Frame();
		Close("NotEnoughCoinsAd", "OnClickVideo");
		Assert.Contains("ads: show rewardedVideo", Log);
		// A video watched from the button sends video=1 with getADCoins. Compare the rebate test,
		// which sends notEnough=1.
		Assert.Matches("server: getADCoins .*video=1", Log);
		Assert.Equal(2500, Control.m_DBMgr.m_LvDB.V_GetNowPoint);
		Assert.Empty(Alerts());
		Assert.False(video.SpeedUp.activeSelf);
		Player.RunSeconds(2);
		// The console's gold label counts up to the new balance over the next two seconds.
		Assert.Equal("$2,500", GameObject.Find("GameConsole").GetComponent<GameConsole_pre>().GoldNum.text);
	}

	[Fact]
	public void ClosingTheVideoOfferKeepsABetTheCoinsCover()
	{
		EnterLevel();
		// OnClickAdd raises the bet multiplier from 1 to 2. Closing the video offer with Back must
		// leave it at 2.
		Click("GameConsole", "OnClickAdd");
		Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "1");
		Player.RunSeconds(0.1f);
		Close("NotEnoughCoinsAd", "OnClickBack");
		Assert.Equal(2, Control.m_DBMgr.m_slotsDB.V_SelMult);
	}

	[Fact]
	public void WithAnAdTheCoinsOfferComesFirstAndItsBackOpensTheVideoOfferWhoseBuyOpensTheShop()
	{
		EnterLevel();
		Reply("spin", NotEnough("1", "1"));
		Spin();
		// With ifAd 1 the coins offer opens first, ahead of the shop.
		Assert.Equal(new[] { "NotEnoughCoinsInfo" }, Alerts());
		Close("NotEnoughCoinsInfo", "OnClickClose");
		Assert.Equal(new[] { "NotEnoughCoinsAd" }, Alerts());
		// Back from the coins offer opens the video offer, and Buy there opens the shop.
		Close("NotEnoughCoinsAd", "OnClickBuy");
		Assert.Equal(new[] { "Shop" }, Alerts());
	}

	[Fact]
	public void ARebateOpensTheVideoOfferAtOnceAndItsVideoClaimsForTheCoinsRunningOut()
	{
		EnterLevel();
		Reply("spin", NotEnough("1", "1", "1"));
		Spin();
		// A non-empty ifRebate skips both the shop and the coins offer and opens the video offer
		// straight away.
		Assert.Equal(new[] { "NotEnoughCoinsAd" }, Alerts());
		Close("NotEnoughCoinsAd", "OnClickVideo");
		// A video claimed from this path sends notEnough=1 with getADCoins, not video=1.
		Assert.Matches("server: getADCoins .*notEnough=1", Log);
		Assert.Empty(Alerts());
	}

	[Theory]
	[InlineData("1", "Shop", "NotEnoughCoinsInfo")]
	[InlineData("2", "NotEnoughCoinsInfo", null)]
	[InlineData("3", "Shop", null)]
	public void WithoutAnAdTheShopSettingChoosesTheOffers(string ifShop, string first, string next)
	{
		EnterLevel();
		// Hands the reply text straight to MoneyNotEnoughEvent, with no spin. The ifShop values 1,
		// 2 and 3 yield shop then coins offer, coins offer only, and shop only.
		Control.m_WebHelper.MoneyNotEnoughEvent(NotEnough("0", ifShop));
		Player.RunSeconds(1);
		Assert.Equal(new[] { first }, Alerts());
		Close(first, "OnClickClose");
		Assert.Equal(next == null ? new string[0] : new[] { next }, Alerts());
	}

	[Fact]
	public void WithAnAdTheNotEnoughEventOffersTheVideoFirst()
	{
		EnterLevel();
		Control.m_WebHelper.MoneyNotEnoughEvent(NotEnough("1", "1"));
		Player.RunSeconds(1);
		Assert.Equal(new[] { "NotEnoughCoinsAd" }, Alerts());
	}

	[Fact]
	public void AVideoThatCannotPlayOffersTheFacebookLoginToAGuest()
	{
		EnterLevel();
		// After InitVungle the video cannot play. OnClickVideo then sends no getADCoins, and a
		// guest gets GetMoreGold with its Facebook login button shown.
		Control.m_PhoneHelper.InitVungle("vungle");
		Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "1");
		Player.RunSeconds(0.1f);
		Close("NotEnoughCoinsAd", "OnClickVideo");
		Assert.DoesNotContain("server: getADCoins", Log);
		Assert.Equal(new[] { "GetMoreGold" }, Alerts());
		Assert.True(GameObject.Find("GetMoreGold").GetComponent<GetMoreGold_pre>().FBLogin.activeSelf);
		Close("GetMoreGold", "OnClickClose");
		Assert.Empty(Alerts());
	}
}
