using UnityEngine;

/// <summary>
/// The login scene's first panel: it runs the version check, and once it is passed shows the
/// login panel of the view it belongs to.
/// </summary>
public class UserInitMgr : ViewBase, EventHandler
{
    public GameObject ViewObj;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckVerOk, this);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckVerOk)
        {
            UnregisterObjEvent(this);
            ViewObj.SendMessage("ShowLoginPanel");
        }
    }
}
