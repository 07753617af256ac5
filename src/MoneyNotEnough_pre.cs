/*
 * Alert shown when the player lacks money; the back and buy buttons both close it, and buy first
 * starts a Google Play payment. Closing unregisters events, calls the slots data's F_SetCanUseBet
 * and reports forgo.
 */
using UnityEngine;

public class MoneyNotEnough_pre : ViewBase , AlertHandler , EventHandler
{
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
        safeUseDB();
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

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        // Runs on every close path, including Escape and F_ClosedAlert.
        m_ControlMgr.m_DBMgr.m_slotsDB.F_SetCanUseBet();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo , string.Empty , string.Empty );
    }

    private void OnClickBack()
    {
        OnClickClose();
    }

    private void OnClickBuy()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
        OnClickClose();
    }
}
