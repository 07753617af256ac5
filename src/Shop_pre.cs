/*
 * Drives the shop window: Start registers for pay, close, prop-purchase and shop-ready events and
 * requests shop data. The ShopOk event then fills the title, lock states, level, diamond and prop
 * prices, background image and chosen tab, and passes the product ids to the phone helper. Tabs
 * share one index, m_ShowShopIndex, which RefilshShop uses to show one panel and one sprite.
 * Real-money buys go to the phone helper by product id, while prop buys deduct diamonds at once
 * and wait for GetBuyPropResult to restore the panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Shop_pre : ViewBase ,AlertHandler,EventHandler
{
	public UILabel ShopTitle;
	public GameObject ShopFather;
	public GameObject CoinsLoading;
	public UILabel[] Coins;
	public UILabel[] CoinsFree;
	public UILabel[] CoinsAll;
	public UILabel[] CoinsPrice;
	public UILabel [] CoinsVip;
	public GameObject NotShopObj;
	public UILabel NotShopLab;
	public UILabel NotShopLab2;
	public BoxCollider DiamBox;
	public BoxCollider PropWildBox;
	public BoxCollider PropDoubleBox;
	public UISprite DiamSprite;
	public UISprite PropWildSprite;
	public UILabel PropWildLab;
	public UISprite PropDoubleSprite;
	public GameObject NotEnoughDiam;
	public TweenScale NotEnoughDiamScale;

	public GameObject [] Palnes;
	public UISprite [] Sprites;

	public UILabel [] DiamondValues;
	public UILabel [] DiamondPrice;

	public UILabel [] DoubleValues;
	public UILabel [] DoublePrice;

	public UILabel [] WildValues;
	public UILabel [] WildPrice;

	public GameObject DoubleFather;
	public GameObject DoubleWait;
	public GameObject WildFather;
	public GameObject WildWait;

	public UILabel LevelValue;
	public UISprite Level;

	public ShopItem_pre Item1;
	public ShopItem_pre Item2;
	public ShopItem_pre Item3;
	public ShopItem_pre Item4;
	public ShopItem_pre Item5;
	public ShopItem_pre Item6;

	public ShopItem_pre FirstItem1;
	public ShopItem_pre FirstItem2;
	public ShopItem_pre FirstItem3;
	public ShopItem_pre FirstItem4;
	public ShopItem_pre FirstItem5;
	public ShopItem_pre FirstItem6;

	public GameObject WaitView;
	public GameObject FirstShopView;
	public GameObject ShopView;
	public UISprite ShopBackImg;
	public UISprite ShopCloseImg;
	public UISprite ShopBuyImg;

    /// <summary>
    /// Chooses between the first-purchase view, whose ids come from the Config/FirstShop text file,
    /// and the regular view built from shop data; it also decides which item set SetSelItem
    /// updates.
    /// </summary>
    private bool m_IfFirstShop = false;
	private ShopDB.ShopItem m_ItemInfo;
	private int m_ShowShopIndex;
	/// <summary>
	/// 1-based selection passed to every ShopItem_pre; buying uses it directly as the shop-data
	/// index, or minus one as the first-shop id index.
	/// </summary>
	private int m_SelIndex = 1;
	/// <summary>
	/// False only when the shop opens with parameter "0"; it switches the title to the shop
	/// description and makes closing check for a time-purchase offer.
	/// </summary>
	private bool m_IsEnough = true;
	private List<string>m_ItemPid=new List<string> ();
	private List<ShopDB.DiamItem>m_DiamInfo=new List<ShopDB.DiamItem>();

	private List<ShopDB.PropItem> m_PropItem1001=new List<ShopDB.PropItem>();
	private List<ShopDB.PropItem> m_PropItem1002=new List<ShopDB.PropItem>();

	/// <summary>
	/// Diamonds deducted by the last prop purchase, kept so GetBuyPropResult with outcome 1 can add
	/// them back.
	/// </summary>
	private int m_BuyPropDiam = 0;

	private string m_BackImg=string.Empty;

	private bool m_IfHasProp=false;
	private bool m_IfHasDiam=false;

	/// <summary>
	/// Counts download callbacks; the background is applied once it reaches 2.
	/// </summary>
	private int m_FinshNum = 0;
	void Start()
	{
		safeUseDB ();
		this.RegisterEventHandle (EM_GAMEEVENT.CheckPay, this);
		this.RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		this.RegisterEventHandle (EM_GAMEEVENT.GetBuyPropResult, this);
		this.RegisterEventHandle (EM_GAMEEVENT.ShopOk, this);
		m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo ();
	}

	public void F_ShowAlert(string Parameter)
	{
		// Maps the parameter to a tab: "0" and "1" both open tab 0, and "2" to "4" open tabs 1 to
		// 3. Any other string leaves the current index, which is 0 at first.
		if (Parameter == "0") {//相当于提示条的弹出
			m_IsEnough = false;
			m_ShowShopIndex=0;
		} else if (Parameter == "1") {
			m_ShowShopIndex=0;
		} else if (Parameter == "2") {
			m_ShowShopIndex=1;
		}else if (Parameter == "3") {
			m_ShowShopIndex=2;
		}else if (Parameter == "4") {
			m_ShowShopIndex=3;
		}
	}

	public void F_ClosedAlert()
	{
		OnClickClose ();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		} else if (EventId == EM_GAMEEVENT.CheckPay) {
			// A pay check closes the shop with forgo instead of the Cancel sent by OnClickClose,
			// and frees the "shop" atlas resources the same way.
			this.UnregisterObjEvent (this);
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("shop");
		} else if (EventId == EM_GAMEEVENT.GetBuyPropResult) {
			// Outcome 0 only restores the prop panels; outcome 1 also adds back the diamonds
			// BuyWild or BuyDouble took, e.g. a 50-diamond purchase deducts 50 up front and
			// returns 50 here.
			if ((int)Parameter1 == 0) {
				WildWait.SetActive (false);
				WildFather.SetActive (true);
				DoubleWait.SetActive (false);
				DoubleFather.SetActive (true);
			} else if ((int)Parameter1 == 1) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam(m_BuyPropDiam);
				WildWait.SetActive (false);
				WildFather.SetActive (true);
				DoubleWait.SetActive (false);
				DoubleFather.SetActive (true);
			}
		} else if (EventId == EM_GAMEEVENT.ShopOk) {
			ShopFather.SetActive(true);
			CoinsLoading.SetActive(false);
			if(m_IsEnough)
			{
				ShopTitle.text=m_ControlMgr.m_DBMgr.F_GetStrById(60062);
			}
			else
			{
				ShopTitle.text=m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc;
			}
            
			// Access flags must be read before InitShopValue, which fills prop prices only when
			// m_IfHasProp is true. A locked shop shows its lock sprite, and the locked wild label
			// is shifted 18 units right and rescaled.
			m_IfHasDiam = m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo ((int)EM_CtrlsType.DiamShop);
			if(!m_IfHasDiam)
			{
				DiamSprite.enabled=true;
			}
			m_IfHasProp=m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo((int)EM_CtrlsType.PropShop);
			if(!m_IfHasProp)
			{
				PropWildLab.transform.localPosition=new Vector3(PropWildLab.transform.localPosition.x+18,PropWildLab.transform.localPosition.y,PropWildLab.transform.localPosition.z);
				PropWildLab.transform.localScale=new Vector3(35,35,1);
				PropWildSprite.enabled=true;
				PropDoubleSprite.enabled=true;
			}
			else
			{

			}
			LevelValue.text=m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString("n0");
			LevelValue.enabled=true;
			Level.enabled=true;
			string PidString=string.Empty;
			// Price labels are filled before RefilshShop shows the tab chosen in F_ShowAlert.
			InitShopValue();

			IsShopImgExit();

			RefilshShop ();
			if(m_IfFirstShop){
				FirstShopView.SetActive(true);
				ShopView.SetActive(false);
				m_SelIndex = 3;
				SetSelItem();
				// The config text is split on commas and joined back with commas, so PidString
				// matches the file text, while m_ItemPid keeps the ids for OnClickBuyCoins to
				// index.
				TextAsset textAsset=(TextAsset)Resources.Load("Config/FirstShop", typeof(TextAsset));
				string []firstShopPids=textAsset.text.Split(',');
				m_ItemPid.Clear();
				for(int i=0;i<firstShopPids.Length;i++)
				{
					m_ItemPid.Add(firstShopPids[i]);
				}
				for(int i=0;i<m_ItemPid.Count;i++)
				{
					PidString=PidString+m_ItemPid[i];
					if(i<m_ItemPid.Count-1)
					{
						PidString=PidString+",";
					}
				}
				m_ControlMgr.m_PhoneHelper.F_InitShopItem(PidString);
			}else{
				SetPopIsSelect();
				SetSelItem();
				// Ids go diamonds first, each followed by a comma, then shop items 1 to
				// V_ShopItemNum with a comma between, e.g. two diamonds and three items give
				// "d1,d2,i1,i2,i3"; a null item adds nothing.
				for(int i=0;i<m_DiamInfo.Count;++i)
				{
					PidString=PidString+m_DiamInfo[i].DiamPid;
					PidString=PidString+",";
				}
				for(int i=1;i<=m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum;++i)
				{
					m_ItemInfo=m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
					if(m_ItemInfo!=null)
					{
						PidString=PidString+m_ItemInfo.Pid;
						if(i<m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum)
						{
							PidString=PidString+",";
						}
					}
				}
				m_ControlMgr.m_PhoneHelper.F_InitShopItem(PidString);
			}
		}
	}

	void OnClickClose()
	{
		this.UnregisterObjEvent (this);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("shop");
		if (m_IsEnough) {

		} else {
			// Only a shop opened for lack of coins offers the time-purchase activity on close, and
			// only when F_IsDouble reports it active; the Cancel result is reported either way.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble((int)EM_ActiveType.TimePurchase))
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfo, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex((int)EM_ActiveType.TimePurchase));
			}
		}
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}

	//初始化商店信息,配置钻石，双倍药水，还有狂野药水
	void InitShopValue()
	{
		// Entry i fills label i, so each label array needs at least as many entries as shop data
		// returns; without the prop shop the prop lists keep their previous contents, empty at
		// first.
		m_DiamInfo= m_ControlMgr.m_DBMgr.m_ShopDB.F_GetDiamItemByIndex();
		for(int i=0;i<m_DiamInfo.Count;++i)
		{
			DiamondValues[i].text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10236),m_DiamInfo[i].DiamNum);
			DiamondPrice[i].text=m_DiamInfo[i].DiamPrice;
		}
		if(m_IfHasProp)
		{
			m_PropItem1001=m_ControlMgr.m_DBMgr.m_ShopDB.F_GetPropItemByIndex((int)EM_PropType.PropWild);

			m_PropItem1002=m_ControlMgr.m_DBMgr.m_ShopDB.F_GetPropItemByIndex((int)EM_PropType.PropDoubleCoin);

			for(int i=0;i<m_PropItem1001.Count;++i)
			{
				WildValues[i].text=m_PropItem1001[i].PropNum.ToString();
				WildPrice[i].text=m_PropItem1001[i].PropDiam.ToString();
			}
			for(int i=0;i<m_PropItem1002.Count;++i)
			{
				DoubleValues[i].text=m_PropItem1002[i].PropNum.ToString();
				DoublePrice[i].text=m_PropItem1002[i].PropDiam.ToString();

			}
			
		}
		
	}

	//刷新商店
	void RefilshShop()
	{
		// Everything is hidden first so only the panel and sprite at m_ShowShopIndex stay visible;
		// the index must be valid for both arrays.
		for(int i=0;i<Palnes.Length;++i)
		{
			Palnes[i].SetActive(false);
		}
		for(int i=0;i<Sprites.Length;++i)
		{
			Sprites[i].enabled=false;
		}
		Sprites[m_ShowShopIndex].enabled=true;
		Palnes[m_ShowShopIndex].SetActive(true);
	}


	void OnClickCoins1()
	{
		m_ShowShopIndex = 0;
		RefilshShop ();
	}

	void OnClickCoins2()
	{
		// While the diamond shop is locked, the notice shows the level it needs (string 10265) and
		// the player's level (string 10264), and the tab stays unchanged.
		if(!m_IfHasDiam)
		{
			NotShopObj.SetActive(true);
			NotShopLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10265),m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo((int)EM_CtrlsType.DiamShop));
			NotShopLab2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10264),m_ControlMgr.m_DBMgr.m_LvDB.V_Level);
			return ;
		}
		m_ShowShopIndex = 1;
		RefilshShop ();
	}

	void OnClickCoins3()
	{
		if(!m_IfHasProp)
		{
			NotShopObj.SetActive(true);
			NotShopLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10265),m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo((int)EM_CtrlsType.PropShop));
			NotShopLab2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10264),m_ControlMgr.m_DBMgr.m_LvDB.V_Level);
			return ;
		}
		m_ShowShopIndex = 2;
		RefilshShop ();
	}

	void OnClickCoins4()
	{
		if(!m_IfHasProp)
		{
			NotShopObj.SetActive(true);
			NotShopLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10265),m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsLevelInfo((int)EM_CtrlsType.PropShop));
			NotShopLab2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10264),m_ControlMgr.m_DBMgr.m_LvDB.V_Level);
			return ;
		}
		m_ShowShopIndex = 3;
		RefilshShop ();
	}

	void OnclickLock()
	{
			NotShopObj.SetActive(false);
	}

	void OnSelItem(int index)
	{
		// Reselecting the current item does nothing; only the regular shop refreshes m_ItemInfo
		// from shop data.
		if (index != m_SelIndex) {
			m_SelIndex = index;
			if (!m_IfFirstShop) {
				m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(m_SelIndex);
			}
			SetSelItem ();
		}
	}

	//购买游戏币
	void OnClickBuyCoins()
	{
		// m_SelIndex is 1-based, so selection 3 buys m_ItemPid[2]; the regular shop instead looks
		// up index 3 in shop data and skips the buy if that returns null. Coin buys pass 5 as the
		// last argument where diamond buys pass 6.
		if (m_IfFirstShop) {
			m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemPid[m_SelIndex - 1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
		} else {
			m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex (m_SelIndex);
			if (null != m_ItemInfo) {
				m_ControlMgr.m_PhoneHelper.F_BuyItem (m_ItemInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",5);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
			}
		}
	}

	//购买钻石
	void OnClickBuyDiam1()
	{
		// Buttons 1 to 6 buy m_DiamInfo entries 0 to 5, so button n needs at least n diamond packs
		// in the list.
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[0].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}
	void OnClickBuyDiam2()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[1].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}
	void OnClickBuyDiam3()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[2].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}
	void OnClickBuyDiam4()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[3].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}
	void OnClickBuyDiam5()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[4].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}
	void OnClickBuyDiam6()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem (m_DiamInfo[5].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",6);
		m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
	}


	//购买狂野药水
	void OnClickBuyWild1()
	{
		BuyWild (0);

	}
	void OnClickBuyWild2()
	{
		BuyWild (1);
	}
	void OnClickBuyWild3()
	{
		BuyWild (2);
	}
	void OnClickBuyWild4()
	{
		BuyWild (3);
	}
	void OnClickBuyWild5()
	{
		BuyWild (4);
	}
	void OnClickBuyWild6()
	{
		BuyWild (5);
	}


	//购买双倍药水
	void OnClickBuyDouble1()
	{

		BuyDouble (0);
	}
	void OnClickBuyDouble2()
	{
		BuyDouble (1);
	}
	void OnClickBuyDouble3()
	{
		BuyDouble (2);
	}
	void OnClickBuyDouble4()
	{
		BuyDouble (3);
	}
	void OnClickBuyDouble5()
	{
		BuyDouble (4);
	}
	void OnClickBuyDouble6()
	{
		BuyDouble (5);
	}
	private void BuyWild(int index)
	{
		// A price equal to the balance is allowed; only a higher price replays the not-enough
		// popup tween from its start.
		if (m_PropItem1001 [index].PropDiam > m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim) {
			NotEnoughDiamScale.Reset();
			NotEnoughDiamScale.enabled=true;
			NotEnoughDiam.SetActive(true);
		} else {
			// Diamonds are taken before the server check, and both prop tabs switch to their wait
			// views until GetBuyPropResult restores them.
			m_BuyPropDiam = m_PropItem1001 [index].PropDiam;
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam (-m_BuyPropDiam);
			WildWait.SetActive (true);
			WildFather.SetActive (false);
			DoubleWait.SetActive (true); 
			DoubleFather.SetActive (false);
			m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyProp (m_PropItem1001 [index].PropPid, m_PropItem1001 [index].PropId);
		}
	} 

	private void BuyDouble(int index)
	{
		if (m_PropItem1002 [index].PropDiam > m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim) {
			NotEnoughDiamScale.Reset();
			NotEnoughDiamScale.enabled=true;
			NotEnoughDiam.SetActive(true);
		} else {

			m_BuyPropDiam = m_PropItem1002 [index].PropDiam;
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerDiam (-m_BuyPropDiam);

			WildWait.SetActive (true);
			WildFather.SetActive (false);
			DoubleWait.SetActive (true); 
			DoubleFather.SetActive (false);
			m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyProp (m_PropItem1002 [index].PropPid, m_PropItem1002 [index].PropId);
		}
	} 

	private void OnclickCloseBuyDiam()
	{
		NotEnoughDiam.SetActive (false);

	} 

	private void OnclickBuyDiam()
	{
		// Jumps straight to the diamond tab, index 1, without the lock check in OnClickCoins2.
		NotEnoughDiam.SetActive (false);
		m_ShowShopIndex = 1;
		RefilshShop ();
	}


	//设置选中
	private void SetSelItem()
	{
		if (m_IfFirstShop) {
			FirstItem1.F_SetCheckIndex(m_SelIndex);
			FirstItem2.F_SetCheckIndex(m_SelIndex);
			FirstItem3.F_SetCheckIndex(m_SelIndex);
			FirstItem4.F_SetCheckIndex(m_SelIndex);
			FirstItem5.F_SetCheckIndex(m_SelIndex);
			FirstItem6.F_SetCheckIndex(m_SelIndex);
		} else {
			Item1.F_SetCheckIndex(m_SelIndex);
			Item2.F_SetCheckIndex(m_SelIndex);
			Item3.F_SetCheckIndex(m_SelIndex);
			Item4.F_SetCheckIndex(m_SelIndex);
			Item5.F_SetCheckIndex(m_SelIndex);
			Item6.F_SetCheckIndex(m_SelIndex);
		}
	}

	//刷新信息
	private void SetPopIsSelect()
	{
		// Resets the selection to item 3, then fills row i-1 for each 1-based item i; a null item
		// leaves its row's labels as they were.
		m_SelIndex = 3;
		for(int i=1;i<=m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum;++i)
		{
			m_ItemInfo=m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
			if(null==m_ItemInfo)
			{
				continue;
			}
			Coins[i-1].text=m_ItemInfo.GoldNum.ToString("n0");
			CoinsFree[i-1].text = m_ItemInfo.freeBet+"%";
			CoinsAll[i-1].text=m_ItemInfo.GiveNum.ToString("n0");
			CoinsPrice[i-1].text=m_ItemInfo.NeedMoney;
			CoinsVip[i-1].text=m_ItemInfo.AddVipExp.ToString();
		}
	}
	//检查图片是否存在，不存在则下载
	private void IsShopImgExit()
	{
		string picUrl=m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopBGPic;
		// The cache name depends on the shop info id, e.g. id 7 gives "shop/7_back.png", so a new
		// id misses the cache and leads to a fresh download.
		m_BackImg="shop/"+m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoId+"_back.png";
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
		{
			ShowShopImg();
		}
		else
		{
			// The shop folder under the resource path is cleared before the download is requested,
			// with DownFinsh_CallBack as the completion handler.
			string fullPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "shop");
			m_ControlMgr.m_ResHelper.F_DelPathAllFile(fullPath);
			m_ControlMgr.m_ResHelper.F_DownLoadFile(picUrl,m_BackImg,new NetManager.RequestCallbackStringTable(DownFinsh_CallBack));
		}
	}

	private void DownFinsh_CallBack(string xml)
	{
		m_FinshNum++;
		if (m_FinshNum >= 2) {
			ShowShopImg ();
		}
	}
	//下载完成图片应用
	void ShowShopImg()
	{

		Texture2D backTexture=m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
		// The texture goes into the atlas under the "shop" tag, which is the tag
		// F_DelResByTagetStr frees on close; the fixed scale and position then fit the sprite to
		// the window.
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ShopBackImg,m_BackImg,backTexture,"AllPngWH","shop");
		if(null!=ShopBackImg)
		{
			ShopBackImg.transform.localScale=new Vector3(985f,497f,1f);
			ShopBackImg.transform.localPosition=new Vector3(0.5f,-45f,-1.1f);
		}
	}
}
