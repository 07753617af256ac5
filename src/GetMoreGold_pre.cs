/*
 * Small alert that offers either a Facebook login button or a like button, chosen by the parameter
 * passed to F_ShowAlert: "1" selects login, "2" selects like, and any other value keeps the login
 * default. setInfo runs only from Start, so the mode changes the shown button only when it is set
 * before Start. Closing plays the close sound if effects are on, unregisters events, asks the
 * Facebook helper to check the like state when in like mode, and reports forgo to the alert
 * manager.
 */
using UnityEngine;

public class GetMoreGold_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject FBLogin;
    public GameObject FBLike;

    public AudioClip CloseSound;

    /// <summary>
    /// True means the login button is shown, false the like button; it also decides whether closing
    /// triggers the like check.
    /// </summary>
    private bool m_isFbLogin = true;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        setInfo();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    private void setInfo()
    {
        if(m_isFbLogin)
        {
            FBLogin.SetActive(true);
        }
        else
        {
            FBLike.SetActive(true);

        }

    }
    private void OnClickLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    private void OnClickLike()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }
    private void OnClickClose()
    {

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }

        UnregisterObjEvent(this);
        // Only the like mode checks the like state on close, after the player may have used
        // OnClickLike.
        if (!m_isFbLogin)
        {
            Debug.Log("关闭,调用检查fblike");
           
            m_ControlMgr.m_FbHelper.F_CheckIsLike();
        }

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    #region AlertHandler Members

    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "1")
        {
            m_isFbLogin = true;
        }
        else if (Parameter == "2")
        {
            m_isFbLogin = false;
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    #endregion
}
