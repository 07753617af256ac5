using System.Collections;
using System.Xml;
using UnityEngine;
using NetManager;

/// <summary>
/// The game's Facebook side: login, and the player's name and friends, each answered to the
/// caller's callback with the Facebook reply; sharing a feat on the player's wall.
/// </summary>
public class FBHelper : MonoBehaviour
{
    /// <summary>
    /// Logs in; a login that succeeds takes the Facebook account into the game, as the login
    /// screen records it, and only then calls back.
    /// </summary>
    public void FB_CallFBLogin(RequestCallbackStringTable callBack)
    {
        FB.Login("public_profile,user_friends", result =>
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
            if (callBack != null)
            {
                callBack(result.Text);
            }
        });
    }

    /// <summary>
    /// Asks for the player's name, then the friends; each answer goes to the callback.
    /// </summary>
    public void FB_GetUserNickNameAndFriend(RequestCallbackStringTable callBack)
    {
        FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, result => callBack(result.Text));
        FB.API("/me/friends", Facebook.HttpMethod.GET, result => callBack(result.Text));
    }

    /// <summary>
    /// Shares a feat (style; its text is string 81000 + style) on the player's wall. When the
    /// post went out and reward is set, the share's coins are claimed (action fbShare, reply
    /// &lt;root&gt;&lt;result plg="12000"/&gt;&lt;/root&gt;, plg the balance with them). Then EndShare says
    /// whether the shop is to open next (EndFB) or not (EndFBNoShop).
    /// </summary>
    public void F_SendFeed(EM_ShareStyle style, bool openShop, bool reward)
    {
        string message = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(81000 + (int)style);
        FB.API("/me/feed?message=" + System.Uri.EscapeDataString(message), Facebook.HttpMethod.POST, result =>
        {
            if (result.Error == null && reward)
            {
                System.Collections.Hashtable hashAll = new System.Collections.Hashtable();
                hashAll.Add("type", ((int)style).ToString());
                ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("fbShare", hashAll, FbShare_CallBack, true);
            }
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndShare, (int)(openShop ? EM_ShareStyle.EndFB : EM_ShareStyle.EndFBNoShop), null);
        });
    }

    private void FbShare_CallBack(string xml)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        System.Xml.XmlNode node = doc.SelectSingleNode("root/result");
        if (node != null && node.Attributes["plg"] != null)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(node.Attributes["plg"].Value));
        }
    }

    /// <summary>
    /// After the like page was shown: asks the server whether the logged-in account now likes the
    /// game's page (action checkLike: aid, the Facebook id). The reply
    /// &lt;root&gt;&lt;like coins="1000" plg="101000"/&gt;&lt;/root&gt; gives the like bonus and the new
    /// balance (plg); without a like element nothing is given. Without a login nothing is asked.
    /// </summary>
    public void F_CheckIsLike()
    {
        if (!FB.IsLoggedIn)
        {
            return;
        }
        Hashtable args = new Hashtable();
        args.Add("aid", FB.UserId);
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("checkLike", args, CheckLike_CallBack, false);
    }

    private void CheckLike_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode like = doc.SelectSingleNode("root/like");
        if (like != null && like.Attributes["plg"] != null)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CreditPlayerPoint(long.Parse(like.Attributes["plg"].Value));
        }
    }
}
