using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The gift bag: rewards waiting to be collected (start-of-game rewards, gifts from friends,
/// invites, pushes), the gifts the player may send friends today and the daily send limit, and
/// the reward for watched videos and installed apps.
/// </summary>
public class BagDB : DataBase
{
    /// <summary>
    /// One reward waiting in the bag.
    /// </summary>
    public class BagBonus
    {
        public int Id;                          // unique id, sent back to collect it
        public int Type;                        // EM_BonusStyle
        public string NumID = string.Empty;     // amount text
        public string SendName = string.Empty;  // who sent it
        public string FBId = "0";               // sender's Facebook id, "0" for none
        public string Time = string.Empty;      // when it was sent
    }

    /// <summary>
    /// A gift the player can send.
    /// </summary>
    public class GiftsMsg
    {
        public int GiftsOnlyID;
    }

    /// <summary>
    /// A friend who can receive a gift.
    /// </summary>
    public class GiftsFriendsMsg
    {
        public string PlayerID = string.Empty;
        public string PlayerFBID = string.Empty;
        public string PlayerName = string.Empty;
    }

    private List<BagBonus> m_Bag = new List<BagBonus>();
    private List<GiftsMsg> m_GiftsMsg = new List<GiftsMsg>();
    private List<GiftsFriendsMsg> m_GiftsFriends = new List<GiftsFriendsMsg>();
    private int m_DayMaxSendGifts;
    private int m_DayNowSendGifts;
    private int m_SendingNum;

    #region bag

    public int V_BagInfoNum { get { return m_Bag.Count; } }

    /// <summary>
    /// The bag at the start of the game (root/win):
    /// &lt;win&gt;&lt;bag id="11" type="3" num="5,000" name="Ann" fbid="0" time="2015-06-01 10:00"/&gt;…&lt;/win&gt;.
    /// </summary>
    public void StartGameBagInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        ReadBag(doc.SelectSingleNode("win"));
    }

    /// <summary>
    /// The bag entry at a 0-based index, null outside the list.
    /// </summary>
    public BagBonus F_GetRankByIndex(int index)
    {
        if (index < 0 || index >= m_Bag.Count)
        {
            return null;
        }
        return m_Bag[index];
    }

    /// <summary>
    /// Asks for the whole bag (action getAllGift; reply: the root/win section of the loading
    /// reply). bagListOK or bagListNotOK (empty bag or no answer), then BagListSortOK follow.
    /// </summary>
    public void F_GetALLGift()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAllGift", new Hashtable(), AllGift_CallBack, true);
    }

    private void AllGift_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        ReadBag(doc.SelectSingleNode("root/win"));
        m_ControlMgr.m_EventMgr.SendEvent(m_Bag.Count > 0 ? EM_GAMEEVENT.bagListOK : EM_GAMEEVENT.bagListNotOK, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BagListSortOK, null, null);
    }

    /// <summary>
    /// Collects one bag entry (action getGift: gid, type). The reply
    /// &lt;root&gt;&lt;gift id="11" coins="5000" plg="125000"/&gt;&lt;/root&gt; credits the coins and takes the entry
    /// out of the bag; GetBagOK follows, or GetBagNotOK when nothing was given.
    /// </summary>
    public void F_GetGiftById(int giftId, int type)
    {
        Hashtable args = new Hashtable();
        args.Add("gid", giftId);
        args.Add("type", type);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGift", args, GetGift_CallBack, true);
    }

    private void GetGift_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode gift = doc.SelectSingleNode("root/gift");
        if (gift == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBagNotOK, null, null);
            return;
        }
        if (gift.Attributes["id"] != null)
        {
            int id = int.Parse(gift.Attributes["id"].Value);
            m_Bag.RemoveAll(b => b.Id == id);
        }
        if (gift.Attributes["plg"] != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(gift.Attributes["plg"].Value));
        }
        int coins = gift.Attributes["coins"] != null ? int.Parse(gift.Attributes["coins"].Value) : 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBagOK, coins, null);
    }

    /// <summary>
    /// Replaces the bag with the bag elements under the node; a missing node keeps it.
    /// </summary>
    private void ReadBag(XmlNode win)
    {
        if (win == null)
        {
            return;
        }
        m_Bag.Clear();
        foreach (XmlNode node in win.SelectNodes("bag"))
        {
            BagBonus bonus = new BagBonus();
            bonus.Id = int.Parse(node.Attributes["id"].Value);
            bonus.Type = node.Attributes["type"] != null ? int.Parse(node.Attributes["type"].Value) : 0;
            bonus.NumID = Attr(node, "num", string.Empty);
            bonus.SendName = Attr(node, "name", string.Empty);
            bonus.FBId = Attr(node, "fbid", "0");
            bonus.Time = Attr(node, "time", string.Empty);
            m_Bag.Add(bonus);
        }
    }

    #endregion

    #region gifts to friends

    public int V_DayMaxSendGifts { get { return m_DayMaxSendGifts; } }
    public int V_DayNowSendGifts { get { return m_DayNowSendGifts; } }
    public List<GiftsMsg> V_GiftsMsg { get { return m_GiftsMsg; } }
    public int V_GiftsFriendsMsgNum { get { return m_GiftsFriends.Count; } }

    public GiftsFriendsMsg F_GetGiftsFriendByIndex(int index)
    {
        if (index < 0 || index >= m_GiftsFriends.Count)
        {
            return null;
        }
        return m_GiftsFriends[index];
    }

    /// <summary>
    /// Asks what can be sent today (action getSendGifts). The reply
    /// &lt;root&gt;&lt;sendgifts now="2" max="5"&gt;&lt;gift id="1"/&gt;&lt;friend id="10002" fbid="1000123" name="Ann"/&gt;&lt;/sendgifts&gt;&lt;/root&gt;
    /// fills the gifts, the friends and the daily count and limit; GetSendGiftsOK follows when
    /// there is a gift to send, else GetSendGiftsNotOK.
    /// </summary>
    public void F_GetSendGifts()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGifts", new Hashtable(), SendGifts_CallBack, true);
    }

    /// <summary>
    /// The same question for the send button: SendGiftButtenOn follows when a gift can still be
    /// sent today to some friend.
    /// </summary>
    public void F_GetSendGiftsBtn()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGifts", new Hashtable(), SendGiftsBtn_CallBack, false);
    }

    private void SendGifts_CallBack(string xml)
    {
        bool ok = ReadSendGifts(xml) && m_GiftsMsg.Count > 0;
        m_ControlMgr.m_EventMgr.SendEvent(ok ? EM_GAMEEVENT.GetSendGiftsOK : EM_GAMEEVENT.GetSendGiftsNotOK, null, null);
    }

    private void SendGiftsBtn_CallBack(string xml)
    {
        if (ReadSendGifts(xml) && m_GiftsMsg.Count > 0 && m_GiftsFriends.Count > 0
            && m_DayNowSendGifts < m_DayMaxSendGifts)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftButtenOn, null, null);
        }
    }

    /// <summary>
    /// False when the reply has no sendgifts section.
    /// </summary>
    private bool ReadSendGifts(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode send = doc.SelectSingleNode("root/sendgifts");
        if (send == null)
        {
            return false;
        }
        ReadDayCount(send);
        m_GiftsMsg.Clear();
        foreach (XmlNode node in send.SelectNodes("gift"))
        {
            GiftsMsg gift = new GiftsMsg();
            gift.GiftsOnlyID = int.Parse(node.Attributes["id"].Value);
            m_GiftsMsg.Add(gift);
        }
        m_GiftsFriends.Clear();
        foreach (XmlNode node in send.SelectNodes("friend"))
        {
            GiftsFriendsMsg friend = new GiftsFriendsMsg();
            friend.PlayerID = Attr(node, "id", string.Empty);
            friend.PlayerFBID = Attr(node, "fbid", string.Empty);
            friend.PlayerName = Attr(node, "name", string.Empty);
            m_GiftsFriends.Add(friend);
        }
        return true;
    }

    private void ReadDayCount(XmlNode send)
    {
        if (send.Attributes["now"] != null)
        {
            m_DayNowSendGifts = int.Parse(send.Attributes["now"].Value);
        }
        if (send.Attributes["max"] != null)
        {
            m_DayMaxSendGifts = int.Parse(send.Attributes["max"].Value);
        }
    }

    /// <summary>
    /// Sends a gift to friends (action sendGifts: ids, the player ids joined by commas, and gid).
    /// The reply &lt;root&gt;&lt;sendgifts now="3" max="5"/&gt;&lt;/root&gt; updates today's count (without
    /// now, the friends sent to are added to it); SendGiftsFriendOK follows, or SendGiftsFriendNotOK.
    /// </summary>
    public void F_SendGiftsFriend(string ids, int giftId)
    {
        m_SendingNum = ids == string.Empty ? 0 : ids.Split(',').Length;
        Hashtable args = new Hashtable();
        args.Add("ids", ids);
        args.Add("gid", giftId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendGifts", args, SendGiftsFriend_CallBack, true);
    }

    private void SendGiftsFriend_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode send = doc.SelectSingleNode("root/sendgifts");
        if (send == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, null, null);
            return;
        }
        if (send.Attributes["now"] == null)
        {
            m_DayNowSendGifts += m_SendingNum;
        }
        ReadDayCount(send);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK, null, null);
    }

    #endregion

    #region ad reward

    /// <summary>
    /// Claims the reward for a watched video or an installed app (action getADCoins: video "1"
    /// when only a video was watched, "0" when an app was installed; type, the app's kind;
    /// notEnough "1" when it was offered because coins ran out). The reply
    /// &lt;root&gt;&lt;adcoins coins="500" plg="100500"/&gt;&lt;/root&gt; credits the coins and AdVideoEndAddCoin
    /// (coins) follows.
    /// </summary>
    public void F_GetADCoins2(bool isVideo, string type, bool notEnough)
    {
        Hashtable args = new Hashtable();
        args.Add("video", isVideo ? "1" : "0");
        args.Add("type", type ?? string.Empty);
        args.Add("notEnough", notEnough ? "1" : "0");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getADCoins", args, ADCoins_CallBack, false);
    }

    private void ADCoins_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/adcoins");
        if (node == null)
        {
            return;
        }
        if (node.Attributes["plg"] != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_CreditPlayerPoint(long.Parse(node.Attributes["plg"].Value));
        }
        int coins = node.Attributes["coins"] != null ? int.Parse(node.Attributes["coins"].Value) : 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AdVideoEndAddCoin, coins, null);
    }

    #endregion
}
