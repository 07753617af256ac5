using UnityEngine;

/// <summary>
/// Base of the game's views: the one ControlManager every view shares, and event registration
/// through its EventManager.
/// </summary>
public class ViewBase : MonoBehaviour
{
    public static ControlManager m_ControlMgr;

    /// <summary>
    /// Finds the ControlManager the first scene keeps across scenes, when it is not known yet.
    /// </summary>
    public void safeUseDB()
    {
        if (m_ControlMgr == null)
        {
            m_ControlMgr = GameObject.Find("ControlManager").GetComponent<ControlManager>();
        }
    }

    /// <summary>
    /// The back key, read each frame by each scene's view (login, lobby, level).
    /// </summary>
    public void F_CheckBackKey()
    {
        // Back key: the first press closes an open alert, and with no alert open it shows the quit
        // prompt and logs the quit timing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
            }
            else
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Quit, string.Empty);

                m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
            }
        }
    }

    public void RegisterEventHandle(EM_GAMEEVENT eventId, EventHandler handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.RegisterEvent(eventId, handler);
    }

    public void UnregisterObjEvent(EventHandler handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.UnregisterObjForAllEvent(handler);
    }
}
