/*
 * Handles the two login buttons: each fills the player's identity fields in the DB, then sends
 * ShowGetServerInfo to ViewObj to move on to loading.
 */
using UnityEngine;

public class UserLoginMgr : ViewBase
{
    public GameObject ViewObj;

    void OnClickFBLogin()
    {
        // An existing Facebook session with a user id skips the login dialog.
        if (FB.IsLoggedIn && FB.UserId != string.Empty)
        {
            IfIsLoginSucce(string.Empty);
        }
        else
        {
            CallFBLogin();
        }
    }

    void OnClickGuestLogin()
    {
        // A guest gets 0 as both user id and Facebook account.
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;

        ViewObj.SendMessage("ShowGetServerInfo");
    }

    void CallFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(IfIsLoginSucce);
    }

    void IfIsLoginSucce(string xml)
    {
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
        ViewObj.SendMessage("ShowGetServerInfo");
    }
}
