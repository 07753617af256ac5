/*
 * Shows the not-enough-coins shop alert and returns OK or Cancel to the alert manager. Start
 * fetches the offer record. With a record, it fills the three-pack first view and hands the
 * comma-joined product ids to the phone helper; without one, it shows the plain shop view. Each
 * buy button starts a purchase of one product id. A payment check closes with OK; Esc or a close
 * from the alert manager closes with Cancel, and both paths unregister events and free the active
 * atlas resources.
 */
using System;

/// <summary>
///shop view,coins not enough.
/// exit the window and wait for alert to call back.
/// </summary>
public class NotEnoughCoinBox_pre : ViewBase, AlertHandler, EventHandler
{
    #region inspector values
    public UILabel[] PointsList;
    public UILabel[] CoinsList;
    public UILabel[] PricesList;
    public UnityEngine.GameObject FirstShopView;
    public UnityEngine.GameObject ShopView;
    public UnityEngine.BoxCollider[] BtnBox;
    public UnityEngine.BoxCollider CloseBox;
    public UISprite[] BtnImg;
    public UISprite CloseImg;
    public UISprite backImg;
    public UnityEngine.GameObject loadingAnim;

    #endregion

    #region fields
    /// <summary>
    /// Never changed here, so the first-shop view shows whenever an offer record exists.
    /// </summary>
    private bool m_IfFirstShop = true;
    private SettingDB.NotEnoughCoinsInfo m_notEnoughInfo;
    /// <summary>
    /// Number of product ids in the offer; it bounds the id join below.
    /// </summary>
    private int m_BtnCount;
    #endregion

	#region built-in fun
	// Use this for initialization
	void Start ()
	{
        safeUseDB();
		
		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // With no record for the offer (a reply without its packs) the plain shop view shows; the
        // count sets how many product ids are joined further down.
        m_notEnoughInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNotEnoughCoinsByIndex();
       
        if (m_notEnoughInfo != null)
        {    
            m_BtnCount = m_notEnoughInfo.info.Count;
            ShowNotEnoughCoinsInfo();
        }

        if (m_IfFirstShop && m_notEnoughInfo != null)
        {
            if(loadingAnim)
            {
                loadingAnim.SetActive(false);
            }
            this.FirstShopView.SetActive(true);
            this.ShopView.SetActive(false);


            // The first view reads indexes 0 to 2 of points, coins and prices, so the record needs
            // at least three of each. Coins are parsed and grouped, e.g. "25000" shows as
            // "25,000".
            PointsList[0].text = "+ " + m_notEnoughInfo.points[0];
            PointsList[1].text = "+ " + m_notEnoughInfo.points[1];
            PointsList[2].text = "+ " + m_notEnoughInfo.points[2];

            CoinsList[0].text = int.Parse(m_notEnoughInfo.coins[0]).ToString("n0");
            CoinsList[1].text = int.Parse(m_notEnoughInfo.coins[1]).ToString("n0");
            CoinsList[2].text = int.Parse(m_notEnoughInfo.coins[2]).ToString("n0");

            PricesList[0].text = "$ " + m_notEnoughInfo.prices[0];
            PricesList[1].text = "$ " + m_notEnoughInfo.prices[1];
            PricesList[2].text = "$ " + m_notEnoughInfo.prices[2];
        }
        else
        {
            FirstShopView.SetActive(false);
            ShopView.SetActive(true);
        }

        string pidListStr = string.Empty;
        if (m_notEnoughInfo != null)
        {
            // For example, ids a, b and c become "a,b,c", with no comma after the last.
            for (int i = 0; i < m_BtnCount; i++)
            {
                pidListStr += m_notEnoughInfo.info[i];
                if (i < m_BtnCount - 1)
                {
                    pidListStr += ",";
                }
            }
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(pidListStr);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
		switch (EventId)
		{
		case EM_GAMEEVENT.CheckPay:
            // Any payment check closes with OK; the handler does not look at its parameters.
            OnClickClose2();
			break;
		case EM_GAMEEVENT.EscCloseAlert:
			OnClickClose();
			break;
		default:
			break;
		}
    }	
	#endregion

	#region AlertHandler接口实现

    public void F_ShowAlert(string Parameter)
	{
	}

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion
    #region Button Event Fun

	/// <summary>
	///  unRegister Event and set  alert back text "Cancel"
	/// </summary>
	void OnClickClose()
	{
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
	}

   /// <summary>
    ///  unRegister Event and set  alert back text "OK"
    /// </summary>
	void OnClickClose2()
	{
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
	}

	void OnClickGoto1()
	{
        // Each Goto button buys the id at its position, so OnClickGoto4 and OnClickGoto5 need at
        // least four and five ids in the offer.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[0], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
	}

	void OnClickGoto2()
	{
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
	}

	void OnClickGoto3()
	{
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[2], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
	}
	
	void OnClickGoto4()
	{
       
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[3], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
	}
	
	void OnClickGoto5()
	{
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[4], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
	}


    #endregion

    #region private fun
    void ShowNotEnoughCoinsInfo()
    {
    }

    #endregion
}
