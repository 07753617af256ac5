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
