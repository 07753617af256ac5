/*
 * Gift alert with a send tab and a collect tab. Start registers for events and asks the
 * friend-gift data for gift info and send status, and both replies come back as events. Only once
 * both CanSendInfoOk and CollectGiftInfoOk have arrived, in either order, is the wait animation
 * hidden and the current tab shown. Tab clicks flip m_IsCollectGift and redraw, starting on the
 * send tab. Closing unregisters and reports Cancel.
 */
using UnityEngine;

public class SendGift_pre : ViewBase , AlertHandler , EventHandler
{

    public GameObject WaitAnim;

    //****两个不同显示模式的panel
    public GameObject SendGift;
    public GameObject RecvGift;
    //****两个不同模式的背景图
    public UISprite SendBG;
    public UISprite RecvBG;

    /// <summary>
    /// False selects the send tab, true the collect tab.
    /// </summary>
    private bool m_IsCollectGift = false;

    private bool m_IsWaitNet = true;

    private bool m_IsRecvCanSend = false;
    private bool m_IsRecvAllGift = false;

    /// <summary>
    /// Sprite names for the two tab backgrounds; ShowPanelInfo assigns them according to the
    /// selected tab.
    /// </summary>
    private string m_TabSend    = "SendGiftsHover";
    private string m_TabSendSel = "SendGiftsBut";
    private string m_TabRecv    = "CollectGifts";
    private string m_TabRecvSel = "CollectGiftsHover";

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.CanSendInfoOk,this);
        RegisterEventHandle(EM_GAMEEVENT.SendGiftInfoOk,this);
        RegisterEventHandle(EM_GAMEEVENT.CollectGiftInfoOk,this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_GetGiftInfo();
        m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_IsSendGift();
    }
    
    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch(EventId)
        {
            case EM_GAMEEVENT.CanSendInfoOk:
                m_IsRecvCanSend = true;
                CheckAllInfoRecv();
                break;
            case EM_GAMEEVENT.SendGiftInfoOk:
                // SendGiftInfoOk is received but changes nothing here.
                break;
            case EM_GAMEEVENT.CollectGiftInfoOk:
                m_IsRecvAllGift = true;
                CheckAllInfoRecv();
                break;

            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
        }
    }

    private void OnClickSend()
    {
        m_ControlMgr.m_PhoneHelper.F_FBSendGift();
    }
    
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel , string.Empty , string.Empty );
    }

    private void OnClickSendGift()
    {
        // Clicking the tab already shown does nothing, so no redraw happens.
        if(m_IsCollectGift == true)
        {
            m_IsCollectGift = false;
            ShowPanelInfo();
        }
    }

    private void OnClickCollectGift()
    {
        if(m_IsCollectGift == false)
        {
            m_IsCollectGift = true;
            ShowPanelInfo();
        }
    }

    private void ShowPanelInfo()
    {
        if(m_IsCollectGift == true)
        {
            SendBG.spriteName = m_TabSend;
            RecvBG.spriteName = m_TabRecvSel;
            SendGift.SetActive(false);
            RecvGift.SetActive(true);
        }
        else
        {
            SendBG.spriteName = m_TabSendSel;
            RecvBG.spriteName = m_TabRecv;
            SendGift.SetActive(true);
            RecvGift.SetActive(false);
        }
    }

    private void CheckAllInfoRecv()
    {
        // Each flag is set once by its event and never reset, so the panel appears on the second
        // of the two replies.
        if(m_IsRecvCanSend == true && m_IsRecvAllGift == true)
        {
            m_IsWaitNet = false;
            WaitAnim.SetActive(m_IsWaitNet);
            ShowPanelInfo();
        }
    }

}
