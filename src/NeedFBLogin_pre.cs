/*
 * Alert asking the player to log in to Facebook. The login button starts the Facebook login with
 * no callback; closing plays the close sound when effects are enabled, unregisters events and
 * reports Cancel.
 */
using UnityEngine;

public class NeedFBLogin_pre : ViewBase , AlertHandler , EventHandler
{

    public AudioClip CloseSound;

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch(EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
        }
    }
    private void OnClickLogin()
    {
        // The alert stays open after login starts; only the close path ends it.
        CallFBLogin();
    }
    
    private void OnClickClose()
    {
        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect !=0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound,false);
        }
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel , string.Empty, string.Empty );
    }

    private void CallFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    
}
