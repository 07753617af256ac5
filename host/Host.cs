// The start: does Unity's part for the game's scripts. It builds the first scene, registers the
// scenes by name with their root objects, runs frames and reads typed commands, one a line:
//   send <object> <message>              a click (what NGUI's UIButtonMessage does), then a frame:
//                                        only a click handler (no parameter, not a *_CallBack)
//   wait <seconds>                       runs that many seconds of frames
//   key escape                           the back key, for one frame
//   screen                               prints the screen
//   quit                                 ends
// After each command it prints the screen: every active label (its path and text) and the sprite
// name of every active sprite. Debug.Log lines go to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		Run(Console.In, Console.Out);
	}

	/// <summary>Registers the scenes and loads the first one, as the player does at its start; SLOT_SERVER must be set.</summary>
	public static void Start()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SLOT_SERVER")))
			throw new InvalidOperationException("SLOT_SERVER (host:port of the server stand-in) is not set: start the game with ./play");
		Player.Reset();
		ViewBase.m_ControlMgr = null;
		Player.RegisterScene("Start", BuildFirstScene);
		Player.RegisterScene("UserLogin", BuildUserLogin);
		Player.RegisterScene("Game", BuildGame);
		Player.RegisterScene("Scence", BuildScence);
		Player.RegisterScene("MiniGame", BuildMiniGame);
		Player.LoadFirstScene();
		Player.Frame();
	}

	/// <summary>
	/// The first scene: the ControlManager object with its managers, kept across scenes. The
	/// version check goes to SLOT_SERVER (host:port), never to the address written in the code.
	/// PhoneHelper's object is named "DataMgr", the name the billing object answers to.
	/// </summary>
	static void BuildFirstScene()
	{
		var control = new GameObject("ControlManager");
		ControlManager manager = control.AddComponent<ControlManager>();
		manager.IfChange = true;
		manager.m_PhoneHelper.gameObject.name = "DataMgr";
		string server = Environment.GetEnvironmentVariable("SLOT_SERVER");
		typeof(PhoneHelper).GetField("m_CheckVerAdd", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager.m_PhoneHelper, "http://" + server + "/slot/loading");
		Transform alerts = manager.m_AlertMgr.transform;
		manager.m_AlertMgr.m_AlertPrefabs = new[] { EM_AlertStyle.errInfo, EM_AlertStyle.Quit, EM_AlertStyle.NewVersionUpdate, EM_AlertStyle.ContactUs,
				EM_AlertStyle.topRankInfo, EM_AlertStyle.OneJackPotBonus, EM_AlertStyle.ShopPayEnd }
			.Select(style => Prefab(alerts, style.ToString(), typeof(AlertMsg_pre), view => ((AlertMsg_pre)view).m_Style = style))
			.Concat(new[]
			{
				Prefab(alerts, "Shop", typeof(Shop_pre), view => SetUpShop((Shop_pre)view)),
				Prefab(alerts, "PropShop", typeof(Shop_pre), view => SetUpShop((Shop_pre)view)),
				Prefab(alerts, "Shop2", typeof(ShopNew2_pre), view => SetUpShopNew2((ShopNew2_pre)view)),
				Prefab(alerts, "NotEnoughCoinsInfo", typeof(NotEnoughCoinBox_pre), view => SetUpNotEnoughCoinBox((NotEnoughCoinBox_pre)view)),
				Prefab(alerts, "NotEnoughCoinsAd", typeof(MoneyNotEnough_pre), view => view.gameObject.AddComponent<AdVideo_pre>()),
				Prefab(alerts, "GetMoreGold", typeof(GetMoreGold_pre), view => SetUpGetMoreGold((GetMoreGold_pre)view)),
			})
			.Concat(WinAndFeatureAlerts(alerts)).Concat(LobbyAlerts(manager)).ToArray();
		UnityEngine.Object.DontDestroyOnLoad(control);
	}

	/// <summary>
	/// The alerts of the lobby: the friends system, the friends, the gifts, the bag, the Facebook
	/// login prompt and the daily bonus, each titled with string 70000 + style and with its rows'
	/// prefabs beside it; the pig, the activity info and the collect mission in the plain view.
	/// </summary>
	static IEnumerable<GameObject> LobbyAlerts(ControlManager manager)
	{
		Transform alerts = manager.m_AlertMgr.transform;
		foreach (EM_AlertStyle style in new[] { EM_AlertStyle.ActiveInfo, EM_AlertStyle.PigCoins, EM_AlertStyle.CollectMission })
			yield return Prefab(alerts, style.ToString(), typeof(AlertMsg_pre), view => ((AlertMsg_pre)view).m_Style = style);
		yield return Alert<FriendSystem_pre>(manager, EM_AlertStyle.GiftsSystem, view =>
		{
			Point(ref view.InviteItemObj, Prefab(alerts, "InviteItem", typeof(InviteInfo_pre)));
			Point(ref view.GiftsItemObj, Prefab(alerts, "GiftsItem", typeof(GiftsInfo_pre)));
			Point(ref view.BagItemObj, Prefab(alerts, "FriendBagItem", typeof(FriendInfo_pre)));
			Under(view.FBPanel, view.NoFriendPanel, view.FriendListPanel, view.SendGiftsBtn);
			Under(view.NoFBPanel, view.NoFbBagListRoot.gameObject, view.NoFbBagDragPanel.gameObject, view.NoBagNoticeNoFb);
			Under(view.NoFriendPanel, view.NoFriendBagListRoot.gameObject, view.NoFriendBagDragPanel.gameObject, view.NoBagNoticeNoFriend);
			Under(view.FriendListPanel, view.BagListRoot.gameObject, view.BagDragPanel.gameObject, view.NoBagNotice);
			Under(view.InvitePanel, view.InviteListRoot.gameObject, view.InviteDragPanel.gameObject, view.InviteSelectAll.gameObject);
			Under(view.GiftsStartPanel, view.GiftStartMsg.gameObject, view.GiftStartBtn);
			Under(view.GiftsPanel, view.GiftsListRoot.gameObject, view.GiftsDragPanel.gameObject, view.GiftsSelectAll.gameObject, view.GiftMsg.gameObject);
			Hide(view.NoFBPanel, view.FBPanel, view.SendGiftsBtn, view.NoBagNotice, view.NoBagNoticeNoFriend, view.NoBagNoticeNoFb,
				view.InvitePanel, view.InviteEndPanel, view.GiftsStartPanel, view.GiftStartBtn, view.GiftsPanel, view.GiftsEndPanel);
		});
		yield return Alert<InviteFriend_pre>(manager, EM_AlertStyle.InviteFriend, view =>
		{
			Point(ref view.FriendItemObj, Prefab(alerts, "FriendItem", typeof(FriendListBox_pre)));
			Under(view.FriendListPanel, view.FriendListRoot.gameObject, view.DragPanel.gameObject);
			Hide(view.NoFriendPanel, view.FriendListPanel);
		});
		yield return Alert<SendGift_pre>(manager, EM_AlertStyle.SendGift, view => Hide(view.SendGift, view.RecvGift));
		yield return Alert<CheckBag_pre>(manager, EM_AlertStyle.CheckBag, view =>
		{
			Point(ref view.BagInfoPre, Prefab(alerts, "BagItem", typeof(BagInfo_pre), row => row.gameObject.AddComponent<UIDragPanelContents>()));
			Hide(view.WaitAnimObj2);
		});
		yield return Alert<NeedFBLogin_pre>(manager, EM_AlertStyle.FacebookLogin);
		yield return Alert<DayBonusNew_pre>(manager, EM_AlertStyle.DayBouns2, DayBonusWheels);
	}

	/// <summary>
	/// The daily bonus: the free wheel (First) with the five days of the sign-in run, the six VIP
	/// rows and fifteen prizes, the paid wheel (Second) with its fifteen prizes, and the offer
	/// shown when the paid wheel is closed (Third).
	/// </summary>
	static void DayBonusWheels(DayBonusNew_pre view)
	{
		view.Effs = Enumerable.Range(0, 6).Select(i => Under(view.First, new GameObject("Vip" + i))).ToArray();
		view.VipNameList = Labels(view.First, "VipName", 6);
		view.VipValueList = Labels(view.First, "VipValue", 6);
		view.TurntableList = Labels(view.TurntablePre.gameObject, "Prize", 15);
		view.TurntableList2 = Labels(view.TurntablePre2.gameObject, "Prize", 15);
		for (int day = 1; day <= 5; day++)
		{
			int dayNum = day;
			Child<DayBonusItem_pre>(view.First, "Day" + day, item => { item.DayNum = dayNum; item.Collected.spriteName = "Collected"; });
		}
		Under(view.First, view.TurntablePre.gameObject, view.ArrawPre, view.SpinBox.gameObject, view.BonusText.gameObject, view.VipBonusText.gameObject, view.AllBonusText.gameObject);
		Under(view.Second, view.TurntablePre2.gameObject, view.ArrawPre2, view.SpinBox2B.gameObject, view.Price2B.gameObject, view.BonusText2.gameObject, view.VipBonusText2.gameObject, view.AllBonusText2.gameObject);
		Under(view.Third, view.ThirdLab1.gameObject, view.ThirdLab2.gameObject);
		Hide(view.First, view.Second, view.Third, view.amin);
		Hide(view.Effs);
		view.EndTween.enabled = false;
		view.EndTween2.enabled = false;
	}

	/// <summary>An alert's prefab carrying its view, with a title label (string 70000 + style).</summary>
	static GameObject Alert<T>(ControlManager manager, EM_AlertStyle style, Action<T> setUp = null) where T : Component
	{
		return Prefab(manager.m_AlertMgr.transform, style.ToString(), typeof(T), view =>
		{
			Under(view.gameObject, new GameObject("Title")).AddComponent<UILabel>().text = manager.m_DBMgr.F_GetStrById(70000 + (int)style);
			setUp?.Invoke((T)view);
		});
	}

	/// <summary>Puts objects under a parent, as the prefab nests them; answers the first.</summary>
	static GameObject Under(GameObject parent, params GameObject[] children)
	{
		foreach (GameObject child in children)
			child.transform.parent = parent.transform;
		return children[0];
	}

	/// <summary>
	/// The shop (Shop_pre, also the prop shop): behind its loading view, the tabs of coin packs
	/// (ShopItem_pre buttons numbered from 1), gem packs, wild and double potions, each pack with
	/// its labels; the lock, level and waiting parts start hidden.
	/// </summary>
	static void SetUpShop(Shop_pre shop)
	{
		Transform father = shop.ShopFather.transform;
		foreach (Component part in new Component[] { shop.ShopTitle, shop.ShopView.transform, shop.NotShopObj.transform, shop.NotEnoughDiam.transform, shop.LevelValue, shop.Level })
			part.transform.parent = father;
		shop.Palnes = new[] { "Coins", "Gems", "Wild", "Double" }.Select(name => Node(shop.ShopView.transform, name)).ToArray();
		shop.Sprites = Enumerable.Range(1, 4).Select(i => Widget<UISprite>(shop.ShopView.transform, "Tab" + i, "tabOn")).ToArray();
		ShopItem_pre[] items = { shop.Item1, shop.Item2, shop.Item3, shop.Item4, shop.Item5, shop.Item6 };
		ShopItem_pre[] firstItems = { shop.FirstItem1, shop.FirstItem2, shop.FirstItem3, shop.FirstItem4, shop.FirstItem5, shop.FirstItem6 };
		SetUpItems(items, shop.Palnes[0].transform);
		SetUpItems(firstItems, shop.FirstShopView.transform);
		shop.Coins = Labels(items, "Coins");
		shop.CoinsFree = Labels(items, "Free");
		shop.CoinsAll = Labels(items, "All");
		shop.CoinsPrice = Labels(items, "Price");
		shop.CoinsVip = Labels(items, "Vip");
		Transform[] gems = Nodes(shop.Palnes[1].transform, "Gem");
		shop.DiamondValues = Labels(gems, "Gems");
		shop.DiamondPrice = Labels(gems, "Price");
		shop.WildFather.transform.parent = shop.WildWait.transform.parent = shop.Palnes[2].transform;
		Transform[] wild = Nodes(shop.WildFather.transform, "Wild");
		shop.WildValues = Labels(wild, "Count");
		shop.WildPrice = Labels(wild, "Gems");
		shop.DoubleFather.transform.parent = shop.DoubleWait.transform.parent = shop.Palnes[3].transform;
		Transform[] doubles = Nodes(shop.DoubleFather.transform, "Double");
		shop.DoubleValues = Labels(doubles, "Count");
		shop.DoublePrice = Labels(doubles, "Gems");
		shop.NotShopLab.transform.parent = shop.NotShopLab2.transform.parent = shop.NotShopObj.transform;
		shop.NotEnoughDiamScale.transform.parent = shop.NotEnoughDiam.transform;
		Widget<UILabel>(shop.NotEnoughDiam.transform, "Text").text = "Not enough gems";
		foreach (UIWidget hidden in new UIWidget[] { shop.DiamSprite, shop.PropWildSprite, shop.PropDoubleSprite, shop.Level, shop.LevelValue })
			hidden.enabled = false;
		Hide(shop.ShopFather, shop.FirstShopView, shop.WaitView, shop.NotShopObj, shop.NotEnoughDiam, shop.WildWait, shop.DoubleWait);
	}

	/// <summary>The newer coin shop (ShopNew2_pre, for theme 2): six coin packs, a click buys one.</summary>
	static void SetUpShopNew2(ShopNew2_pre shop)
	{
		ShopItem_pre[] items = { shop.Item1, shop.Item2, shop.Item3, shop.Item4, shop.Item5, shop.Item6 };
		SetUpItems(items, shop.ShopFather.transform);
		foreach (ShopItem_pre item in items) item.m_Check.enabled = false;
		shop.CoinsAll = Labels(items, "All");
		shop.CoinsPrice = Labels(items, "Price");
		shop.CoinsVip = Labels(items, "Vip");
		shop.CoinsAllOld = Labels(items, "AllOld");
		shop.CoinsExtra = Labels(items, "Extra");
		foreach (UIWidget hidden in shop.CoinsAllOld.Concat(shop.CoinsExtra).Concat(new UIWidget[] { shop.ShopTitle, shop.LevelValue, shop.LevelValue2, shop.Level }))
			hidden.enabled = false;
		Hide(shop.ShopFather);
	}

	/// <summary>The not-enough-coins offer (NotEnoughCoinBox_pre): three packs, each with its points, coins and price.</summary>
	static void SetUpNotEnoughCoinBox(NotEnoughCoinBox_pre box)
	{
		Transform[] packs = Nodes(box.FirstShopView.transform, "Pack", 3);
		box.PointsList = Labels(packs, "Points");
		box.CoinsList = Labels(packs, "Coins");
		box.PricesList = Labels(packs, "Price");
	}

	/// <summary>More coins through Facebook (GetMoreGold_pre): the login offer or the like offer, each shown when asked for.</summary>
	static void SetUpGetMoreGold(GetMoreGold_pre view)
	{
		Widget<UILabel>(view.FBLogin.transform, "Text").text = "Log in with Facebook for more coins";
		Widget<UILabel>(view.FBLike.transform, "Text").text = "Like us on Facebook for more coins";
		Hide(view.FBLogin, view.FBLike);
	}

	static void SetUpItems(ShopItem_pre[] items, Transform parent)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].m_Index = i + 1;
			items[i].transform.parent = parent;
			items[i].m_Check.spriteName = "check";
		}
	}

	static GameObject Node(Transform parent, string name)
	{
		var node = new GameObject(name);
		node.transform.parent = parent;
		return node;
	}

	static Transform[] Nodes(Transform parent, string name, int count = 6)
	{
		return Enumerable.Range(1, count).Select(i => Node(parent, name + i).transform).ToArray();
	}

	static T Widget<T>(Transform parent, string name, string spriteName = null) where T : UIWidget
	{
		T widget = Node(parent, name).AddComponent<T>();
		if (widget is UISprite sprite) sprite.spriteName = spriteName;
		return widget;
	}

	/// <summary>One label of each given object, named name.</summary>
	static UILabel[] Labels(IEnumerable<Component> owners, string name)
	{
		return owners.Select(owner => Widget<UILabel>(owner.transform, name)).ToArray();
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			go.SetActive(false);
	}

	static List<UILabel> Labels(GameObject parent, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Under(parent, new GameObject(name + i)).AddComponent<UILabel>()).ToList();
	}

	/// <summary>
	/// The alerts of the slot machine's wins and features, each a prefab carrying its view: the
	/// win counters' tweens call AnimEnd when they are done, and the parts a view shows on its own
	/// start hidden.
	/// </summary>
	static IEnumerable<GameObject> WinAndFeatureAlerts(Transform parent)
	{
		yield return Prefab(parent, EM_AlertStyle.BigWinEff.ToString(), typeof(BigWinPopEff_pre), c =>
		{
			var view = (BigWinPopEff_pre)c;
			Finish(view.ChangeAnim, 2, view.gameObject, "AnimEnd");
			view.LightBG.SetActive(false);
		});
		yield return Prefab(parent, EM_AlertStyle.MageWinEff.ToString(), typeof(MageWinPopEff_pre), c =>
		{
			var view = (MageWinPopEff_pre)c;
			Finish(view.ChangeAnim, 3, view.gameObject, "AnimEnd");
			view.FontAnim.enabled = false;
			view.scaleAnim.enabled = false;
			view.LightBack.SetActive(false);
		});
		yield return Prefab(parent, EM_AlertStyle.AllIconSame.ToString(), typeof(AllIconSame_pre));
		yield return Prefab(parent, EM_AlertStyle.DropCollectMis.ToString(), typeof(AddCollectMis_pre), c => ((AddCollectMis_pre)c).Third.SetActive(false));
		yield return Prefab(parent, EM_AlertStyle.DiamondBonus.ToString(), typeof(DiamondBonus_Pre), c =>
		{
			var view = (DiamondBonus_Pre)c;
			view.TitleEff = Objects(view, "TitleEff", 8);
		});
		yield return Prefab(parent, EM_AlertStyle.DoubleJackPot.ToString(), typeof(DoubleJackPot_pre));
		yield return Prefab(parent, EM_AlertStyle.SpecRuleShow.ToString(), typeof(ShowSpecRule_pre), c =>
		{
			var view = (ShowSpecRule_pre)c;
			Finish(view.HideAnim, 1, view.gameObject, "AllHide");
			view.HideAnim.enabled = false;
		});
		yield return Prefab(parent, EM_AlertStyle.PropTips.ToString(), typeof(PropTips_pre), c =>
		{
			var view = (PropTips_pre)c;
			view.WildObj.SetActive(false);
			view.DoubleObj.SetActive(false);
			view.WildYes.spriteName = view.DoubleYes.spriteName = "tick";
			view.WildYes.enabled = false;
			view.DoubleYes.enabled = false;
		});
		foreach (EM_AlertStyle style in new[] { EM_AlertStyle.RaceEndIsWin, EM_AlertStyle.RaceEndOnly })
			yield return Prefab(parent, style.ToString(), typeof(EndHasBonus_pre), c =>
			{
				var view = (EndHasBonus_pre)c;
				foreach (GameObject hidden in new[] { view.TurntableBtn, view.Turntable, view.Bonus, view.Rank, view.First, view.Second, view.FaceBookObj, view.BecomeVip })
					hidden.SetActive(false);
				view.EndTween2.enabled = false;
				view.ShareObj.enabled = false;
				view.PrefabIconAtlas = new UIAtlas[0];
				Point(ref view.RankBoxPre, Prefab(view.transform, "RankBox", typeof(EndRankInfo_pre), row => ((EndRankInfo_pre)row).Mine.AddComponent<UISprite>().spriteName = "Mine"));
			});
		yield return Prefab(parent, EM_AlertStyle.PlayerLvUp.ToString(), typeof(PlayerLvUp_pre), c =>
		{
			CountLevel_pre count = ((PlayerLvUp_pre)c).CountLevel;
			count.PrefabIconAtlas = new UIAtlas[0];
			count.ObjMiddle = Objects(count, "ObjMiddle", 3, true).ToList();
			count.EffForm = Objects(count, "EffForm", 5).ToList();
			count.EffTo = Objects(count, "EffTo", 4).ToList();
			count.ImgMiddle = Items<UISprite>(count, "ImgMiddle", 4).ToList();
			count.LabLevel = Items<UILabel>(count, "LabLevel", 5).ToList();
			count.MoveUpRight.enabled = false;
		});
		yield return Prefab(parent, EM_AlertStyle.DoubleGame.ToString(), typeof(DoubleGame_pre), c =>
		{
			var view = (DoubleGame_pre)c;
			view.StakeLab.gameObject.AddComponent<UILabel>();
			view.ResultLab.gameObject.AddComponent<UILabel>();
		});
		yield return Prefab(parent, EM_AlertStyle.NewFreeSpin.ToString(), typeof(NewFreeSpin_pre), c => ((NewFreeSpin_pre)c).BackImg.spriteName = "FreeSpinStart");
		yield return Prefab(parent, EM_AlertStyle.FreeSpinEnd.ToString(), typeof(FreeSpinEnd_pre), c => ((FreeSpinEnd_pre)c).BackImg.spriteName = "FreeSpinEnd");
	}

	/// <summary>A tween of a prefab: its length, and the message it sends its receiver when done.</summary>
	static void Finish(UITweener tween, float duration, GameObject receiver, string message)
	{
		tween.duration = duration;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = message;
	}

	/// <summary>A prefab's list of objects: children of view named name0, name1 …, hidden unless active.</summary>
	static GameObject[] Objects(Component view, string name, int count, bool active = false)
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			var child = new GameObject(name + i);
			child.transform.parent = view.transform;
			child.SetActive(active);
			return child;
		}).ToArray();
	}

	/// <summary>A prefab's list of widgets: children of view named name0, name1 …, each carrying a T.</summary>
	static T[] Items<T>(Component view, string name, int count) where T : Component
	{
		return Objects(view, name, count, true).Select(child => child.AddComponent<T>()).ToArray();
	}

	/// <summary>An object carrying one view, as a prefab: it wakes only in its copies.</summary>
	static GameObject Prefab(Transform parent, string name, Type view, Action<Component> setUp = null)
	{
		var prefab = new GameObject(name);
		Player.MarkAsset(prefab);
		prefab.transform.parent = parent;
		Component component = prefab.AddComponent(view);
		setUp?.Invoke(component);
		return prefab;
	}

	/// <summary>
	/// The login scene: the view with its init and loading panels (each with its art, the loading
	/// animation the loading panel hides when done), and the login buttons' object with its
	/// Facebook and guest buttons.
	/// </summary>
	static void BuildUserLogin()
	{
		var root = new GameObject("UserLogin");
		var view = new GameObject("UserLoginView");
		view.transform.parent = root.transform;
		UserLoginView loginView = view.AddComponent<UserLoginView>();
		Point(ref loginView.InitPanel.ViewObj, view);
		Point(ref loginView.LoadingPanel.ViewObj, view);
		loginView.InitPanel.gameObject.AddComponent<UISprite>().spriteName = "InitPanel";
		loginView.LoadingPanel.LoadingAnim.AddComponent<UISprite>().spriteName = "LoadingAnim";
		loginView.LoadingPanel.gameObject.SetActive(false);
		var login = new GameObject("UserLoginMgr");
		login.transform.parent = root.transform;
		Point(ref login.AddComponent<UserLoginMgr>().ViewObj, view);
		Widget<UISprite>(login.transform, "FBLoginButton", "btnFacebookLogin");
		Widget<UISprite>(login.transform, "GuestLoginButton", "btnGuestLogin");
	}

	/// <summary>
	/// The slot machine: the level's view, its console with the reels of each panel layout, the
	/// win lines and rewards, the information board and the free-spin panel.
	/// </summary>
	static void BuildGame()
	{
		var root = new GameObject("Game");
		Child<GameView>(root, "GameView", view =>
		{
			view.NoviceTipsActiveObj.SetActive(false);
			view.videoObj.name = "VideoCoins";
			VideoCoins_pre video = view.videoObj.AddComponent<VideoCoins_pre>();
			video.VideoBG.transform.parent = video.LabVideo.transform.parent = video.SpeedUp.transform;
			Hide(video.SpeedUp, video.MoreObj);
		});
		Child<GameConsole_pre>(root, "GameConsole", console =>
		{
			console.Slots_5_3Pre.m_SlotPanel = EM_SlotPanelType.FiveToThree;
			console.Slots_5_4Pre.m_SlotPanel = EM_SlotPanelType.FourToFive;
			console.Slots_3_4_5Pre.m_SlotPanel = EM_SlotPanelType.ThreeFourFiveFourThree;
			console.Slots_3_3_3Pre.m_SlotPanel = EM_SlotPanelType.ThreeThreeThree;
			UnityEngine.Object.Destroy(console.NoviceTipScr.gameObject);
			console.NoviceTipScr = console.NoviceTipsObj;
			foreach (GameObject hidden in new[] { console.NoviceTipsActiveObj, console.AutoSpinPlane, console.GoleNumFather, console.NotClickSpinObj, console.BackHomenObj, console.Hand, console.BtnDouble })
				hidden.SetActive(false);
			GameObject ntoNWild = Prefab(console.transform, "NtoNWild", typeof(NtoNWildSon_pre), c =>
			{
				var wild = (NtoNWildSon_pre)c;
				foreach (GameObject eff in new[] { wild.Eff, wild.Eff2 })
				{
					eff.AddComponent<UISprite>().spriteName = "NtoNWild";
					eff.SetActive(false);
				}
			});
			GameObject scattarExtra = Prefab(console.transform, "ScattarExtra", typeof(ScattarExtra_pre));
			foreach (Slots_5_3Pre reels in new[] { console.Slots_5_3Pre, console.Slots_5_4Pre, console.Slots_3_4_5Pre, console.Slots_3_3_3Pre })
			{
				Point(ref reels.NtoNWildPre, ntoNWild);
				Point(ref reels.ScattarExtraPre, scattarExtra);
			}
			OneJackPotBar_pre bar = console.SlotsRewardMgr.OneJackPotBar;
			bar.EffList = Objects(bar, "EffList", 3);
			bar.MegaMinBet.SetActive(false);
			Point(ref bar.Icon_16Pre, Prefab(bar.transform, "Icon_16", typeof(Icon_16Anim_pre)));
			Point(ref bar.OneJackPotPointPre, Prefab(bar.transform, "OneJackPotPoint", typeof(OneJackPotPoint_pre), c =>
			{
				var point = (OneJackPotPoint_pre)c;
				point.EffLists = Objects(point, "EffLists", 3);
				point.PointEff.SetActive(false);
				Finish(point.DiaPointAnim, 0.5f, point.gameObject, "TweenFinished");
				Finish(point.DiaPoingScale, 0.5f, point.gameObject, "TweenFinish");
				point.DiaPointAnim.enabled = false;
				point.DiaPoingScale.enabled = false;
			}));
		});
		Child<AddRank_pre>(root, "AddRank", rank =>
		{
			rank.EffList = Objects(rank, "Rank", 5);
			foreach (GameObject eff in rank.EffList)
				eff.AddComponent<UISprite>().spriteName = eff.name;
			rank.EffListPos = rank.EffList.Select(eff => eff.AddComponent<TweenPosition>()).ToArray();
			foreach (TweenPosition tween in rank.EffListPos)
				tween.enabled = false;
			rank.RankEff.SetActive(false);
		});
		Child<WinDouble_pre>(root, "WinDouble");
		Child<PlayTableMgr>(root, "PlayTableMgr", table =>
		{
			Point(ref table.PlayTableBGPre, Prefab(table.transform, "PlayTableBG", typeof(PlayTableSonBG_pre)));
			table.PlayTable.AddComponent<PlayTablePanel_pre>();
			table.PlayTable.SetActive(false);
		});
		Child<ShowFreeSpin_pre>(root, "ShowFreeSpin");
	}

	/// <summary>
	/// The lobby a returning player lands in: its view with the propaganda boxes and the levels'
	/// buttons, the top bar with the balance, gems and the friends, gifts, bag and pig buttons, and
	/// the activity badge.
	/// </summary>
	static void BuildScence()
	{
		var root = new GameObject("Scence");
		Child<ScenceView>(root, "ScenceView", view =>
		{
			Point(ref view.ActivityPanelPre, Prefab(view.transform, "ActivityPanel", typeof(ActivityPanel_pre), panel => ((ActivityPanel_pre)panel).MyLab.enabled = false));
			Point(ref view.MissionItemPre, Prefab(view.transform, "MissionItem", typeof(MissionItem_pre)));
		});
		Child<GoldGiftsFriendBox_pre>(root, "GoldGiftsFriendBox", bar =>
		{
			Under(bar.Father, bar.MoveGoldNum.gameObject, bar.EffPreAlpha.gameObject, bar.EffPreScale.gameObject);
			Under(bar.BagFlags, bar.BagNumLab.gameObject);
			Hide(bar.DiamObj, bar.PigObj, bar.VipObj, bar.Vip2XObj, bar.Father, bar.BagFlags, bar.CollectMisFlags);
			foreach (UITweener tween in new UITweener[] { bar.GoldChangeObj, bar.EffPreAlpha, bar.EffPreScale })
				tween.enabled = false;
			bar.EffPreAlpha.eventReceiver = bar.gameObject;
			bar.EffPreAlpha.callWhenFinished = "AlphaEnd";
		});
		Child<TruBo_pre>(root, "TruBo", badge =>
		{
			Under(badge.Father, badge.Title.gameObject, badge.CoolDown.gameObject, badge.Eff);
			badge.Title.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(83002);
			Hide(badge.Father);
		});
	}

	/// <summary>The mini game a full collect bar leads to.</summary>
	static void BuildMiniGame()
	{
		var root = new GameObject("MiniGame");
		Child<MiniGame_pre>(root, "MiniGameView");
	}

	/// <summary>A child object carrying a view, set up before it wakes, as a scene's object is.</summary>
	static T Child<T>(GameObject parent, string name, Action<T> setUp = null) where T : Component
	{
		var child = new GameObject(name);
		child.SetActive(false);
		child.transform.parent = parent.transform;
		T view = child.AddComponent<T>();
		setUp?.Invoke(view);
		child.SetActive(true);
		return view;
	}

	/// <summary>Points a reference at an object of the scene, in place of the placeholder the prefab filling made.</summary>
	static void Point(ref GameObject field, GameObject target)
	{
		UnityEngine.Object.Destroy(field);
		field = target;
	}

	public static void Run(TextReader input, TextWriter output)
	{
		PrintScreen(output);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			output.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "quit":
					return;
				case "wait":
					Player.RunSeconds(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1);
					break;
				case "key":
					if (words.Length > 1 && words[1] == "escape") { Input.Press(KeyCode.Escape); Player.Frame(); }
					else output.WriteLine("unknown key");
					break;
				case "send":
					if (words.Length != 3) { output.WriteLine("usage: send <object> <message>"); break; }
					GameObject target = GameObject.Find(words[1]);
					if (target == null) { output.WriteLine("no active object " + words[1]); break; }
					if (!IsClick(target, words[2])) { output.WriteLine("not a click: " + words[2]); break; }
					target.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
					Player.Frame();
					break;
				case "screen":
					break;
				default:
					output.WriteLine("unknown command " + words[0]);
					continue;
			}
			PrintScreen(output);
			if (Player.QuitRequested) return;
		}
	}

	/// <summary>
	/// A click reaches a handler that takes no argument, as NGUI's button message does; the
	/// device's and the server's answers (*_CallBack) come only from them.
	/// </summary>
	static bool IsClick(GameObject target, string message)
	{
		return !message.EndsWith("_CallBack") && target.GetComponents<MonoBehaviour>().Any(view =>
		{
			for (Type type = view.GetType(); type != null; type = type.BaseType)
				if (type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
					return true;
			return false;
		});
	}

	public static void PrintScreen(TextWriter output)
	{
		output.WriteLine("--- screen: scene " + Application.loadedLevelName + ", " + Time.time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " s");
		foreach (GameObject go in Player.Roots().SelectMany(Player.Tree).Where(g => g.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) output.WriteLine("label " + Path(go) + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) output.WriteLine("sprite " + Path(go) + ": " + sprite.spriteName);
		}
		output.Flush();
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
