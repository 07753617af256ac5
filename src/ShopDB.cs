using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The shop: coin packs and diamond packs bought with money, prop packs bought with diamonds,
/// and the server's check of every paid purchase (shop, first-pay wheel, piggy bank, race wheel).
/// </summary>
public class ShopDB : DataBase
{
    /// <summary>
    /// A coin pack bought with money.
    /// </summary>
    public class ShopItem
    {
        public string Pid = string.Empty;           // store product id
        public int GoldNum;                         // coins of the pack
        public int freeBet;                         // bonus percent shown beside it
        public int GiveNum;                         // coins given in all
        public string NeedMoney = string.Empty;     // price text
        public int AddVipExp;                       // VIP points the purchase gives
    }

    /// <summary>
    /// A diamond pack bought with money.
    /// </summary>
    public class DiamItem
    {
        public string DiamPid = string.Empty;
        public int DiamNum;
        public string DiamPrice = string.Empty;
    }

    /// <summary>
    /// A prop pack bought with diamonds.
    /// </summary>
    public class PropItem
    {
        public string PropPid = string.Empty;
        public int PropId;                          // EM_PropType: 1001 wild, 1002 double coin
        public int PropNum;
        public int PropDiam;                        // diamonds it costs
    }

    private List<ShopItem> m_ShopItems = new List<ShopItem>();
    private List<DiamItem> m_DiamItems = new List<DiamItem>();
    private List<PropItem> m_PropItems = new List<PropItem>();
    private int m_ShopInfoId;
    private string m_ShopDesc = string.Empty;
    private string m_ShopBGPic = string.Empty;
    private int m_ShopInfoExtra;
    private string m_BuyEffect = string.Empty;
    private bool m_IfShopProp = false;
    private int m_GetGold;
    private int m_VipBonus = 1;
    private int m_RaceIndex;

    #region shop info

    /// <summary>
    /// Reads the coin packs from the whole loading reply (root/shop; without it they stay):
    /// &lt;shop id="3" desc="…" bgPic="http://…/shop3.png" extra="0" buyEffect="1"&gt;&lt;item pid="coins_1" goldNum="10000" freeBet="0" giveNum="10000" needMoney="$0.99" addVipExp="1"/&gt;…&lt;/shop&gt;.
    /// </summary>
    public void ShopInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        ReadShop(doc.SelectSingleNode("root/shop"));
    }

    /// <summary>
    /// Asks the server for the current coin packs (reply: the root/shop section of the loading
    /// reply); ShopOk follows even when the reply has none, so the shop shows what it has.
    /// </summary>
    public void F_GetShopInfo()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getShopInfo", new Hashtable(), GetShopInfo_CallBack, true);
    }

    private void GetShopInfo_CallBack(string xml)
    {
        ShopInfo_CallBack(xml);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShopOk, null, null);
    }

    private void ReadShop(XmlNode shop)
    {
        if (shop == null)
        {
            return;
        }
        m_ShopInfoId = IntAttr(shop, "id", 0);
        m_ShopDesc = Attr(shop, "desc", string.Empty);
        m_ShopBGPic = Attr(shop, "bgPic", string.Empty);
        m_ShopInfoExtra = IntAttr(shop, "extra", 0);
        if (shop.Attributes["buyEffect"] != null)
        {
            m_BuyEffect = shop.Attributes["buyEffect"].Value;
        }
        m_ShopItems.Clear();
        foreach (XmlNode node in shop.SelectNodes("item"))
        {
            ShopItem item = new ShopItem();
            item.Pid = Attr(node, "pid", string.Empty);
            item.GoldNum = IntAttr(node, "goldNum", 0);
            item.freeBet = IntAttr(node, "freeBet", 0);
            item.GiveNum = IntAttr(node, "giveNum", item.GoldNum);
            item.NeedMoney = Attr(node, "needMoney", string.Empty);
            item.AddVipExp = IntAttr(node, "addVipExp", 0);
            m_ShopItems.Add(item);
        }
    }

    /// <summary>
    /// Reads the diamond packs (root/diams): &lt;diams&gt;&lt;diam pid="diam_1" num="10" price="$0.99"/&gt;…&lt;/diams&gt;.
    /// </summary>
    public void DiamInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        m_DiamItems.Clear();
        foreach (XmlNode node in doc.SelectNodes("diams/diam"))
        {
            DiamItem item = new DiamItem();
            item.DiamPid = Attr(node, "pid", string.Empty);
            item.DiamNum = IntAttr(node, "num", 0);
            item.DiamPrice = Attr(node, "price", string.Empty);
            m_DiamItems.Add(item);
        }
    }

    /// <summary>
    /// Reads one prop pack (each root/mall): &lt;mall pid="wild_5" propId="1001" num="5" diam="10"/&gt;.
    /// A pack already known by its pid is replaced, so a second loading does not double the list.
    /// </summary>
    public void PropInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("mall");
        if (node == null)
        {
            return;
        }
        PropItem item = new PropItem();
        item.PropPid = Attr(node, "pid", string.Empty);
        item.PropId = IntAttr(node, "propId", 0);
        item.PropNum = IntAttr(node, "num", 0);
        item.PropDiam = IntAttr(node, "diam", 0);
        int old = m_PropItems.FindIndex(p => p.PropPid == item.PropPid);
        if (old >= 0)
        {
            m_PropItems[old] = item;
        }
        else
        {
            m_PropItems.Add(item);
        }
    }

    /// <summary>
    /// Whether the loading reply offered prop packs.
    /// </summary>
    public bool V_IfShopProp
    {
        get { return m_IfShopProp; }
        set { m_IfShopProp = value; }
    }

    public int V_ShopItemNum { get { return m_ShopItems.Count; } }
    public int V_ShopInfoId { get { return m_ShopInfoId; } }
    public string V_ShopDesc { get { return m_ShopDesc; } }
    public string V_ShopBGPic { get { return m_ShopBGPic; } }

    /// <summary>
    /// Extra coins on every pack as a multiple of the pack (1 = +100%), 0 for none.
    /// </summary>
    public int V_ShopInfoExtra { get { return m_ShopInfoExtra; } }

    /// <summary>
    /// "1" when the buy button should glow.
    /// </summary>
    public string V_BuyEffect { get { return m_BuyEffect; } }

    /// <summary>
    /// The coin pack at a 1-based index, null outside the list.
    /// </summary>
    public ShopItem F_GetItemByIndex(int index)
    {
        if (index < 1 || index > m_ShopItems.Count)
        {
            return null;
        }
        return m_ShopItems[index - 1];
    }

    public List<DiamItem> F_GetDiamItemByIndex()
    {
        return m_DiamItems;
    }

    /// <summary>
    /// The prop packs of one prop (1001 wild, 1002 double coin), in the order the server sent them.
    /// </summary>
    public List<PropItem> F_GetPropItemByIndex(int propId)
    {
        return m_PropItems.FindAll(p => p.PropId == propId);
    }

    #endregion

    #region prop purchase

    /// <summary>
    /// Buys a prop pack with diamonds (the shop has taken the diamonds off already). The reply
    /// &lt;root&gt;&lt;prop id="1001" num="8" diam="90"/&gt;&lt;/root&gt; gives the player's new prop count and
    /// diamonds; GetBuyPropResult follows with 0 on success, 1 when the shop must give the
    /// diamonds back.
    /// </summary>
    public void F_CheckBuyProp(string propPid, int propId)
    {
        Hashtable args = new Hashtable();
        args.Add("pid", propPid);
        args.Add("prop", propId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("buyProp", args, BuyProp_CallBack, true);
    }

    private void BuyProp_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/prop");
        if (node == null || node.Attributes["id"] == null || node.Attributes["num"] == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, 1, null);
            return;
        }
        LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
        int propId = int.Parse(node.Attributes["id"].Value);
        lv.F_SetmPropNum(propId, int.Parse(node.Attributes["num"].Value) - lv.F_GetmPropNum(propId));
        if (node.Attributes["diam"] != null)
        {
            lv.F_ChangePlayerDiam(int.Parse(node.Attributes["diam"].Value) - lv.V_GetNowDaim);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, 0, null);
    }

    #endregion

    #region paid purchases

    /// <summary>
    /// Coins the last checked purchase gave, 0 when it failed.
    /// </summary>
    public int V_GetGold { get { return m_GetGold; } }

    /// <summary>
    /// VIP multiplier of the last first-pay wheel purchase (coins = wheel value * multiplier).
    /// </summary>
    public int V_VipBonus { get { return m_VipBonus; } }

    /// <summary>
    /// Segment the race wheel bought last stops on.
    /// </summary>
    public int V_RaceIndex { get { return m_RaceIndex; } }

    /// <summary>
    /// A shop purchase paid in the store: the server checks it (action checkPay: pid, desc, sign,
    /// type) and credits it. CheckPay follows, then the ShopPayEnd alert with "true" or "false".
    /// </summary>
    public void F_CheckBuyIsSuccess(string pid, string desc, string sign, int type)
    {
        PostPurchase("checkPay", pid, desc, sign, type, CheckPay_CallBack);
    }

    /// <summary>
    /// The first-pay wheel paid in the store (action checkPayWheel); the reply's gold and vip set
    /// V_GetGold and V_VipBonus, and CheckPay lets the wheel spin (or close when gold is 0).
    /// </summary>
    public void F_CheckBuyIsSuccessWheel(string pid, string desc, string sign)
    {
        PostPurchase("checkPayWheel", pid, desc, sign, 0, CheckPayWheel_CallBack);
    }

    /// <summary>
    /// The piggy bank paid in the store (action checkPayPig); GetPigCoins (coins) and CheckPay follow.
    /// </summary>
    public void F_CheckBuyIsSuccessPig(string pid, string desc, string sign)
    {
        PostPurchase("checkPayPig", pid, desc, sign, 0, CheckPayPig_CallBack);
    }

    /// <summary>
    /// The race end wheel paid in the store (action checkPayRace); the reply's gold and index set
    /// V_GetGold and V_RaceIndex, and CheckPay spins the wheel.
    /// </summary>
    public void F_CheckBuyIsSuccessRace(string pid, string desc, string sign)
    {
        PostPurchase("checkPayRace", pid, desc, sign, 0, CheckPayRace_CallBack);
    }

    /// <summary>
    /// A shop purchase the store did not complete: reported to the server (action payFail: pid,
    /// desc, sign, msg, kind). PhoneHelper then sends CheckPay and shows ShopPayEnd "false".
    /// </summary>
    public void F_CheckBuyFalse(string pid, string desc, string sign, string msg)
    {
        ReportFail("shop", pid, desc, sign, msg);
    }

    /// <summary>
    /// The first-pay wheel not paid: reported, and CheckPay with no gold closes the wheel.
    /// </summary>
    public void F_CheckBuyIsSuccessWheelFalse(string pid, string desc, string sign, string msg)
    {
        ReportFail("wheel", pid, desc, sign, msg);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    /// <summary>
    /// The piggy bank not paid: reported; GetPigCoins 0 and CheckPay with no gold follow.
    /// </summary>
    public void F_CheckBuyIsSuccessPigFalse(string pid, string desc, string sign, string msg)
    {
        ReportFail("pig", pid, desc, sign, msg);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, 0, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    /// <summary>
    /// The race wheel not paid: reported; CheckPay with no gold leaves the race result as it was.
    /// </summary>
    public void F_CheckBuyIsSuccessRaceFalse(string pid, string desc, string sign, string msg)
    {
        ReportFail("race", pid, desc, sign, msg);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    private void PostPurchase(string action, string pid, string desc, string sign, int type, NetManager.RequestCallbackStringTable callBack)
    {
        m_GetGold = 0;
        Hashtable args = new Hashtable();
        args.Add("pid", pid);
        args.Add("desc", desc);
        args.Add("sign", sign);
        args.Add("type", type);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult(action, args, callBack, true);
    }

    private void ReportFail(string kind, string pid, string desc, string sign, string msg)
    {
        m_GetGold = 0;
        Hashtable args = new Hashtable();
        args.Add("kind", kind);
        args.Add("pid", pid);
        args.Add("desc", desc);
        args.Add("sign", sign);
        args.Add("msg", msg);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("payFail", args, null, false);
    }

    /// <summary>
    /// Reads a purchase check reply, &lt;root&gt;&lt;pay gold="50000" plg="150000" diam="20" vip="2" index="4" buyEffect="0"/&gt;&lt;/root&gt;
    /// (gold: coins given; plg: new coin balance; diam: new diamonds; vip: wheel multiplier;
    /// index: race wheel segment). Sets V_GetGold (0 without a pay element) and credits the
    /// player: quietly when the view counts the coins up itself, else with the balance events.
    /// </summary>
    private XmlNode ReadPay(string xml, bool quiet)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode pay = doc.SelectSingleNode("root/pay");
        m_GetGold = 0;
        if (pay == null)
        {
            return null;
        }
        m_GetGold = IntAttr(pay, "gold", 0);
        if (pay.Attributes["buyEffect"] != null)
        {
            m_BuyEffect = pay.Attributes["buyEffect"].Value;
        }
        LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
        if (pay.Attributes["plg"] != null)
        {
            long plg = long.Parse(pay.Attributes["plg"].Value);
            if (quiet)
            {
                lv.F_ChangePlayerPointOnly(plg - lv.V_GetNowPoint);
            }
            else
            {
                lv.F_CreditPlayerPoint(plg);
            }
        }
        if (pay.Attributes["diam"] != null)
        {
            lv.F_ChangePlayerDiam(int.Parse(pay.Attributes["diam"].Value) - lv.V_GetNowDaim);
        }
        return pay;
    }

    private void CheckPay_CallBack(string xml)
    {
        XmlNode pay = ReadPay(xml, false);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, pay != null ? "true" : "false");
    }

    private void CheckPayWheel_CallBack(string xml)
    {
        XmlNode pay = ReadPay(xml, true);
        if (pay != null)
        {
            int vip = IntAttr(pay, "vip", 1);
            m_VipBonus = vip > 0 ? vip : 1;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    private void CheckPayPig_CallBack(string xml)
    {
        ReadPay(xml, false);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, m_GetGold, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    private void CheckPayRace_CallBack(string xml)
    {
        XmlNode pay = ReadPay(xml, true);
        if (pay != null)
        {
            m_RaceIndex = IntAttr(pay, "index", 0);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    #endregion

    private static int IntAttr(XmlNode node, string name, int def)
    {
        string value = Attr(node, name);
        return value == null ? def : int.Parse(value);
    }
}
