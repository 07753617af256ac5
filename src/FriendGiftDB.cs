using System.Collections;
using System.Xml;

/// <summary>
/// Facebook invites and gifts: tells the server whom the player invited or sent a gift to, and
/// asks whether a gift may be sent today and how many gifts wait to be collected.
/// </summary>
public class FriendGiftDB : DataBase
{
    private bool m_CanSend = false;
    private int m_GiftNum = 0;

    /// <summary>
    /// Tells the server whom the player invited on Facebook (action inviteFriend: fbIds, comma
    /// list). The reply &lt;root&gt;&lt;invite num="2" plg="101000"/&gt;&lt;/root&gt; (plg: balance with any invite
    /// reward) gives InviteSuccessOk (num), else InviteSuccessNotOk.
    /// </summary>
    public void F_FBInviteFriend(string fbIds)
    {
        Hashtable args = new Hashtable();
        args.Add("fbIds", fbIds);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("inviteFriend", args, Invite_CallBack, true);
    }

    private void Invite_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/invite");
        if (node == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk, null, null);
            return;
        }
        if (node.Attributes["plg"] != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(node.Attributes["plg"].Value));
        }
        int num = node.Attributes["num"] != null ? int.Parse(node.Attributes["num"].Value) : 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessOk, num, null);
    }

    /// <summary>
    /// Tells the server whom the player sent a gift to on Facebook (action sendFriendGift: fbIds).
    /// The reply &lt;root&gt;&lt;send num="2"/&gt;&lt;/root&gt; gives SendGiftInfoOk with true (false without it);
    /// the player cannot send again today.
    /// </summary>
    public void F_SendFriendGift(string fbIds)
    {
        Hashtable args = new Hashtable();
        args.Add("fbIds", fbIds);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendFriendGift", args, SendGift_CallBack, true);
    }

    private void SendGift_CallBack(string xml)
    {
        bool ok = LoadXml(xml).SelectSingleNode("root/send") != null;
        if (ok)
        {
            m_CanSend = false;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftInfoOk, ok, null);
    }

    /// <summary>
    /// Asks how many gifts wait to be collected (action getGiftInfo). The reply
    /// &lt;root&gt;&lt;giftinfo num="3"/&gt;&lt;/root&gt; gives CollectGiftInfoOk (num), sent on every answer.
    /// </summary>
    public void F_GetGiftInfo()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftInfo", new Hashtable(), GiftInfo_CallBack, true);
    }

    private void GiftInfo_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/giftinfo");
        if (node != null && node.Attributes["num"] != null)
        {
            m_GiftNum = int.Parse(node.Attributes["num"].Value);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk, m_GiftNum, null);
    }

    /// <summary>
    /// Asks whether a gift may be sent today (action isSendGift). The reply
    /// &lt;root&gt;&lt;cansend value="1"/&gt;&lt;/root&gt; gives CanSendInfoOk (true or false), sent on every answer.
    /// </summary>
    public void F_IsSendGift()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", new Hashtable(), CanSend_CallBack, true);
    }

    private void CanSend_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/cansend");
        if (node != null && node.Attributes["value"] != null)
        {
            m_CanSend = node.Attributes["value"].Value == "1";
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSendInfoOk, m_CanSend, null);
    }
}
