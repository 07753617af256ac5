using System.Collections;
using System.Xml;
using UnityEngine;
using NetManager;

/// <summary>
/// The game's Facebook side: login, and the player's name and friends, each answered to the
/// caller's callback with the Facebook reply.
/// </summary>
public class FBHelper : MonoBehaviour
{
    /// <summary>
    /// Logs in; only a login that succeeds calls back.
    /// </summary>
    public void FB_CallFBLogin(RequestCallbackStringTable callBack)
    {
        FB.Login("public_profile,user_friends", result =>
        {
            if (FB.IsLoggedIn && callBack != null)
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
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(like.Attributes["plg"].Value));
        }
    }
}
