/*
 * Drives the shop through the game's own buttons: each test sets its server replies with
 * ShopReplies, enters the level, opens the shop from the buy button, then clicks through packs,
 * purchases and gem-bought props. It checks the shop's labels, the logged server requests and the
 * player's balance and gems. The loading reply decides what the shop knows, so ShopReplies must
 * run before EnterLevel. Purchase results follow AndroidJavaObject.TestPaid: left unset they end
 * in payFail, and set they go to checkPay, where the balance rises by the reply.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The shop: its packs, purchases through the billing stand-in, and props bought with gems.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// Three coin packs. The shop shows needMoney as the price and giveNum as the total, so coins_2
	/// reads "55,000"; addVipExp feeds the theme-2 shop's VIP label, "+5 VIP points".
	/// </summary>
	const string Packs = @"<shop id=""3"" desc=""Pick a pack"">
    <item pid=""coins_1"" goldNum=""10000"" freeBet=""0"" giveNum=""10000"" needMoney=""$0.99"" addVipExp=""1""/>
    <item pid=""coins_2"" goldNum=""50000"" freeBet=""10"" giveNum=""55000"" needMoney=""$4.99"" addVipExp=""5""/>
    <item pid=""coins_3"" goldNum=""120000"" freeBet=""20"" giveNum=""144000"" needMoney=""$9.99"" addVipExp=""10""/></shop>";
	/// <summary>
	/// Extra loading sections: one gem pack, two props priced 4 and 8 gems, and two tab locks at
	/// level 1, so by default no tab is locked.
	/// </summary>
	const string GemsAndProps = @"<diams><diam pid=""diam_1"" num=""10"" price=""$0.99""/></diams>
  <mall pid=""wild_5"" propId=""1001"" num=""5"" diam=""4""/><mall pid=""double_5"" propId=""1002"" num=""5"" diam=""8""/>
  <ctrls><ctrl id=""11"" level=""1""/><ctrl id=""12"" level=""1""/></ctrls>";

	static Shop_pre Shop { get { return GameObject.Find("Shop").GetComponent<Shop_pre>(); } }
	static LevelDB Player_ { get { return Control.m_DBMgr.m_LvDB; } }

	/// <summary>The version check's reply with more sections, and the shop's packs.</summary>
	void ShopReplies(string loadingSections = GemsAndProps, string gameAttributes = "")
	{
		// Splices gameAttributes into the game element's opening tag; an empty argument only
		// leaves an extra space there.
		string loading = File.ReadAllText(Path.Combine(Replies, "loading.xml")).Replace("<game ", "<game " + gameAttributes + " ");
		// The sections are inserted before the closing root tag, so the saved loading.xml must
		// contain one.
		Reply("loading", loading.Replace("</root>", loadingSections + "</root>"));
		Reply("getShopInfo", "<root>" + Packs + "</root>");
	}

	void OpenShop()
	{
		Click("GameConsole", "OnClickBuy");
		// The shop's labels are read only after a second of frames following the click.
		Player.RunSeconds(1);
	}

	static string AlertText(string style)
	{
		return GameObject.Find(style).GetComponent<AlertMsg_pre>().m_Text.text;
	}

	[Fact]
	public void TheBuyButtonOpensTheShopWithThePacksAndAClickMarksOne()
	{
		ShopReplies();
		EnterLevel();
		OpenShop();
		Assert.Equal(new[] { "$0.99", "$4.99", "$9.99" }, new[] { Shop.CoinsPrice[0].text, Shop.CoinsPrice[1].text, Shop.CoinsPrice[2].text });
		Assert.Equal("55,000", Shop.CoinsAll[1].text);
		// With no click, the third pack starts checked. Clicking another pack moves the single
		// check mark to it.
		Assert.True(Shop.Item3.m_Check.enabled);
		Click("Item2", "OnClick");
		Assert.True(Shop.Item2.m_Check.enabled);
		Assert.False(Shop.Item3.m_Check.enabled);
	}

	[Fact]
	public void APurchaseComesBackUnpaidAndLeavesTheBalance()
	{
		ShopReplies();
		EnterLevel();
		OpenShop();
		Click("Item1", "OnClick");
		Click("Shop", "OnClickBuyCoins");
		Player.RunSeconds(1);
		// An unpaid result is reported as payFail for the picked pack. The shop closes and the
		// balance stays at the starting 2000.
		Assert.Matches("server: payFail .*pid=coins_1", Log);
		Assert.Null(GameObject.Find("Shop"));
		Assert.Equal("The payment was not completed. You were not charged.", AlertText("ShopPayEnd"));
		Assert.Equal(2000, Player_.V_GetNowPoint);
	}

	[Fact]
	public void APaidPurchaseIsCheckedByTheServerAndRaisesTheBalanceByThePack()
	{
		ShopReplies();
		// checkPay's reply carries the new balance: 2000 + 55000 = 57000 for coins_2.
		Reply("checkPay", "<root><pay gold=\"55000\" plg=\"57000\"/></root>");
		EnterLevel();
		OpenShop();
		AndroidJavaObject.TestPaid = true;
		Click("Item2", "OnClick");
		Click("Shop", "OnClickBuyCoins");
		Player.RunSeconds(1);
		Assert.Matches("server: checkPay .*pid=coins_2", Log);
		Assert.Equal(2000 + 55000, Player_.V_GetNowPoint);
		Assert.Equal("Thank you! Your purchase has been added.", AlertText("ShopPayEnd"));
	}

	[Fact]
	public void PropsAreBoughtWithGemsAndTooFewGemsShowTheNotEnoughGemsPanel()
	{
		ShopReplies();
		Reply("buyProp", "<root><prop id=\"1001\" num=\"5\" diam=\"1\"/></root>");
		EnterLevel();
		OpenShop();
		// The player starts with 5 gems, and the wild pack costs 4, leaving 1, which the buyProp
		// reply also carries. The double pack then costs 8, more than 1, so it is refused with no
		// prop added.
		Click("Shop", "OnClickCoins3");
		Assert.Equal("4", Shop.WildPrice[0].text);
		Click("Shop", "OnClickBuyWild1");
		// The wait marker shows between the click and the reply.
		Assert.True(Shop.WildWait.activeSelf);
		Player.RunSeconds(1);
		Assert.Matches("server: buyProp .*pid=wild_5", Log);
		Assert.Equal(5, Player_.F_GetmPropNum(1001));
		Assert.Equal(1, Player_.V_GetNowDaim);
		Assert.True(Shop.WildFather.activeSelf);
		Click("Shop", "OnClickCoins4");
		Click("Shop", "OnClickBuyDouble1");
		Assert.True(Shop.NotEnoughDiam.activeSelf);
		Assert.Equal(0, Player_.F_GetmPropNum(1002));
	}

	[Fact]
	public void AFailedPropPurchaseGivesTheGemsBack()
	{
		ShopReplies();
		EnterLevel();
		OpenShop();
		Click("Shop", "OnClickCoins3");
		Click("Shop", "OnClickBuyWild1");
		// Gems are taken at the click (5 - 4 = 1) and given back once the purchase fails, since
		// this test sets no buyProp reply.
		Assert.Equal(1, Player_.V_GetNowDaim);
		Player.RunSeconds(1);
		Assert.Equal(5, Player_.V_GetNowDaim);
		Assert.Equal(0, Player_.F_GetmPropNum(1001));
	}

	[Fact]
	public void LockedTabsShowTheLevelTheyOpenAt()
	{
		// Only a level-6 lock on tab 11, with no gem or prop sections. Tab 2 then shows the lock
		// panel with its level instead of its own plane.
		ShopReplies("<ctrls><ctrl id=\"11\" level=\"6\"/></ctrls>");
		EnterLevel();
		OpenShop();
		Assert.True(Shop.DiamSprite.enabled);
		Click("Shop", "OnClickCoins2");
		Assert.True(Shop.NotShopObj.activeSelf);
		Assert.Equal("Opens at level 6", Shop.NotShopLab.text);
		Assert.False(Shop.Palnes[1].activeSelf);
	}

	[Theory]
	[InlineData("pig_1", true, "checkPayPig", "pid=pig_1")]
	[InlineData("wheel_299", true, "checkPayWheel", "pid=wheel_299")]
	[InlineData("pig_1", false, "payFail", "kind=pig")]
	public void EachPurchaseResultGoesToItsCheck(string pid, bool paid, string action, string field)
	{
		// pigPid and the sign-in's pid2 name which pids count as pig and wheel purchases.
		// F_BuyItem's result therefore routes to checkPayPig or checkPayWheel, or, when unpaid, to
		// payFail with kind=pig.
		Reply("loading", File.ReadAllText(Path.Combine(Replies, "loading.xml"))
			.Replace("<player ", "<player pigPid=\"pig_1\" ").Replace("</root>", "<playersignin day=\"1\" pid2=\"wheel_299\"/></root>"));
		EnterLevel();
		AndroidJavaObject.TestPaid = paid;
		Control.m_PhoneHelper.F_BuyItem(pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);
		Player.RunSeconds(1);
		Assert.Matches("server: " + action + " .*" + field, Log);
		// These results raise no ShopPayEnd alert, unlike coin packs.
		Assert.Null(GameObject.Find("ShopPayEnd"));
	}

	[Fact]
	public void ThemeTwoOpensTheNewShopWhereAClickBuys()
	{
		// theme="2" on the game element brings up ShopNew2_pre, where a single click on a pack
		// buys it straight away.
		ShopReplies(string.Empty, "theme=\"2\"");
		EnterLevel();
		OpenShop();
		ShopNew2_pre shop = GameObject.Find("Shop").GetComponent<ShopNew2_pre>();
		Assert.Equal("$4.99", shop.CoinsPrice[1].text);
		Assert.Equal("+5 VIP points", shop.CoinsVip[1].text);
		Click("Item2", "OnClick");
		Player.RunSeconds(1);
		Assert.Matches("server: payFail .*pid=coins_2", Log);
		Assert.NotNull(GameObject.Find("ShopPayEnd"));
	}
}
