/*
 * A shop popup view. On Start it registers for four game events and asks ShopDB for shop info.
 * When ShopOk arrives, it fills the title, the background, the level and the per-item price, VIP
 * and coin labels. It then reuses or downloads the background image and passes the comma-joined
 * product ids to the phone helper. Closing reports Cancel, and CheckPay reports forgo; both stop
 * listening for events and release the "shop" atlas resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class ShopNew2_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel ShopTitle;
	public GameObject ShopFather;
	public GameObject CoinsLoading;
	public UILabel[] CoinsAll;
	public UILabel[] CoinsPrice;
	public UILabel[] CoinsVip;
	public UILabel[] CoinsAllOld;
	public UILabel[] CoinsExtra;
	public UILabel LevelValue2;
	public UILabel LevelValue;
	public UISprite Level;
	public ShopItem_pre Item1;
	public ShopItem_pre Item2;
	public ShopItem_pre Item3;
	public ShopItem_pre Item4;
	public ShopItem_pre Item5;
	public ShopItem_pre Item6;
	public UISprite ShopBackImg;
	/// <summary>
	/// Scratch slot shared by the item loops and OnSelItem; it holds whichever item was fetched
	/// last.
	/// </summary>
	ShopDB.ShopItem m_ItemInfo;
	int m_FinshNum;
	/// <summary>
	/// Becomes false only when F_ShowAlert receives "0" and is never set back to true. It decides
	/// the title text and whether closing offers the time-purchase alert.
	/// </summary>
	bool m_IsEnough = true;
	List<ShopDB.DiamItem> m_DiamInfo = new List<ShopDB.DiamItem> ();
	string m_BackImg = string.Empty;
	
	//注册监听
	void Start ()
	{
		safeUseDB();
			
		RegisterEventHandle (EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle (EM_GAMEEVENT.GetBuyPropResult, this);
		RegisterEventHandle (EM_GAMEEVENT.ShopOk, this);
		m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo ();
	}

	public void F_ShowAlert (string Parameter)
	{
		// Any other parameter leaves the flag as it was.
		if (Parameter == "0") {
			m_IsEnough = false;
		} else {
		}
	}

	public void F_ClosedAlert ()
	{
		OnClickClose ();
	}

	// callback of event
	public void HandleEventMsg (EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		} else if (EventId == EM_GAMEEVENT.CheckPay) {
			// Unlike OnClickClose, this path answers forgo and never shows the time-purchase
			// alert.
			UnregisterObjEvent (this);
			m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("shop", true);
		} else if (EventId == EM_GAMEEVENT.ShopOk) {				
			// With a nonzero extra bonus, only the background changes and the title label is left
			// untouched.
			if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0) {
				ShopBackImg.spriteName = "ShopBG2";
			} else {
				ShopTitle.enabled = true;
				ShopBackImg.spriteName = "ShopBG";
				if (m_IsEnough) {
					ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById (60062);
				} else if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc != string.Empty) {
					ShopTitle.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc;
				} else {
					ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById (60067);
				}
			}
			
			ShopFather.SetActive (true);
			CoinsLoading.SetActive (false);

			
			// "n0" groups digits and drops decimals, so 12345 becomes "12,345" under a culture
			// that uses commas.
			LevelValue.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString ("n0");
			LevelValue.enabled = true;
			LevelValue2.enabled = true;
			Level.enabled = true;
			string AllPrid = string.Empty;
			InitShopValue ();
			IsShopImgExit ();
			SetPopIsSelect ();


			// Diamond pids each get a trailing comma, then shop item pids follow. Diamonds A, B
			// and items X, Y give "A,B,X,Y".
			for (int i = 0; i < m_DiamInfo.Count; i++) {
				AllPrid += m_DiamInfo [i].DiamPid;
				AllPrid += ",";
			}


			// Shop items are indexed from 1 up to and including V_ShopItemNum.
			for (int i = 1; i <= m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; i++) {//加载商店item信息						
				m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex (i);
				if (m_ItemInfo != null) {
					AllPrid += m_ItemInfo.Pid;
					if (i < m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum) {
						AllPrid += ",";
					}
				}
			}
			m_ControlMgr.m_PhoneHelper.F_InitShopItem (AllPrid);
		}
	}
	
	void OnClickClose ()
	{
		UnregisterObjEvent (this);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr ("shop", true);
		if (m_IsEnough) {				
		} else {
			// The time-purchase alert appears only when m_IsEnough is false and the time-purchase
			// activity is flagged; Cancel is reported either way.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble ((int)EM_ActiveType.TimePurchase)) {
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfo, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex ((int)EM_ActiveType.TimePurchase), null, string.Empty, true);				
			}
		}
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
	
	void InitShopValue ()
	{

	}
	
	
	void OnSelItem (int index)
	{
		// The index is 1-based, matching the item loops.
		m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex (index);
		if (m_ItemInfo != null) {
			m_ControlMgr.m_PhoneHelper.F_BuyItem (m_ItemInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);//calling payment    
            m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);          
		}
	}
	
	
	void SetPopIsSelect ()
	{
		for (int i = 1; i <= m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; i++) {//加载商店item信息						
			m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex (i);
			if (m_ItemInfo != null) {
				// Item i fills label slot i - 1, so each label array needs at least V_ShopItemNum
				// entries.
				CoinsPrice [i - 1].text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10328), m_ItemInfo.NeedMoney);
				CoinsVip [i - 1].text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10329), m_ItemInfo.AddVipExp.ToString ());

				if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0) {
					CoinsAllOld [i - 1].text = m_ItemInfo.GiveNum.ToString ("n0");
					// With GiveNum 1000 and an extra of 1: the old label shows "1,000", the total
					// 1000 × 2 shows "2,000", and the extra label shows "100%".
					CoinsAll [i - 1].text = (m_ItemInfo.GiveNum * (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra + 1)).ToString ("n0");
					CoinsExtra [i - 1].text = (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra * 100).ToString () + "%";
					CoinsExtra [i - 1].enabled = true;
					CoinsAllOld [i - 1].enabled = true;
					CoinsAll [i - 1].transform.localScale = new Vector3 (47f, 47f, 1);	
				} else {
					CoinsAll [i - 1].text = m_ItemInfo.GiveNum.ToString ("n0");
				}

			}
		}
		
	}


	#region Shop Image

	void IsShopImgExit ()
	{
		string backImgUrl = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopBGPic;
		// The file name is keyed by the shop info id, so an image already saved for the same id is
		// reused instead of downloaded.
		m_BackImg = "shopNew/" + m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoId + "_back.png";
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
			ShowShopImg ();
		} else {
			string BackPath = Path.Combine (m_ControlMgr.m_DBMgr.V_ResPath, "shopNew");
			// The whole "shopNew" folder is emptied before downloading, so images left from earlier
			// shop ids do not pile up.
			m_ControlMgr.m_ResHelper.F_DelPathAllFile (BackPath);
			m_ControlMgr.m_ResHelper.F_DownLoadFile (backImgUrl, m_BackImg, DownFinsh_CallBack);
		}
	}

	void DownFinsh_CallBack (string xml)
	{
		// The string argument is ignored; the image is read back from the saved file.
		ShowShopImg ();
	}

	void ShowShopImg ()
	{
		// The texture goes into ShopBackImg's atlas under the "shop" tag, the same tag passed to
		// F_DelResByTagetStr when the view closes.
		Texture2D tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile (m_BackImg);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (ShopBackImg, m_BackImg, tex, "AllPngWH", "shop");

		if (ShopBackImg != null) {
			// A fixed size and offset are applied after the atlas swap.
			ShopBackImg.transform.localScale = new Vector3 (997f, 591f, 1f);
			ShopBackImg.transform.localPosition = new Vector3 (0f, 10f, -1.1f);
		}
	}


	#endregion
}
