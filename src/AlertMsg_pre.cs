using UnityEngine;

/// <summary>
/// The plain alert view, for the styles that have no view of their own (errInfo, Quit,
/// NewVersionUpdate, ContactUs …): it shows its text from the string table and answers OK or
/// Cancel. errInfo shows the text of the error id it is given; ShopPayEnd "true" (a purchase the
/// server credited) the text of id 82000; the others the text of id 70000 + style, OneJackPotBonus
/// with the amount won it is given; the server's maintenance text and button (99994) and release
/// notes (NewVersionUpdate) instead, when the version check's reply carried them. OK quits on
/// Quit, opens the update on NewVersionUpdate and
/// mails support on ContactUs.
/// </summary>
public class AlertMsg_pre : ViewBase, AlertHandler, EventHandler
{
    public EM_AlertStyle m_Style;
    public UILabel m_Text;
    public UILabel m_BtnText;

    public void F_ShowAlert(string Parameter = "")
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        int strId = m_Style == EM_AlertStyle.errInfo ? int.Parse(Parameter) : 70000 + (int)m_Style;
        if (m_Style == EM_AlertStyle.ShopPayEnd && Parameter == "true")
        {
            strId = 82000;
        }
        m_Text.text = m_ControlMgr.m_DBMgr.F_GetStrById(strId);
        if (m_Style == EM_AlertStyle.OneJackPotBonus)
        {
            m_Text.text = string.Format(m_Text.text, Parameter);
        }
        // The server's own texts, when its reply carried them: a maintenance notice (99994) with
        // its button, a new version's release notes.
        if (strId == 99994 && m_ControlMgr.m_PhoneHelper.V_MaintainText != string.Empty)
        {
            m_Text.text = m_ControlMgr.m_PhoneHelper.V_MaintainText;
            m_BtnText.text = m_ControlMgr.m_PhoneHelper.V_ManitainBtn;
        }
        if (m_Style == EM_AlertStyle.NewVersionUpdate && m_ControlMgr.m_PhoneHelper.m_UpdateMsg != string.Empty)
        {
            m_Text.text = m_ControlMgr.m_PhoneHelper.m_UpdateMsg;
        }
    }

    public void F_ClosedAlert()
    {
        OnClickCancel();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickCancel();
        }
    }

    void OnClickOK()
    {
        UnregisterObjEvent(this);
        switch (m_Style)
        {
            case EM_AlertStyle.Quit:
                Application.Quit();
                break;
            case EM_AlertStyle.NewVersionUpdate:
                m_ControlMgr.m_PhoneHelper.F_GotoNewPlayLike();
                break;
            case EM_AlertStyle.ContactUs:
                m_ControlMgr.m_PhoneHelper.F_SendEmail();
                break;
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }

    void OnClickCancel()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
    }
}
