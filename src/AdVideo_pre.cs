using UnityEngine;

/// <summary>
/// The watch-a-video part of the coins-for-a-video alert (NotEnoughCoinsAd), beside the view that
/// offers the shop or goes back (MoneyNotEnough_pre). Its button plays the rewarded video through
/// ControlManager; when the video has finished (MoneyNotEnoughAd 3) the reward is asked of the
/// server (BagDB.F_GetADCoins2, whose reply credits it) and the alert closes as its back button
/// closes it. A video that cannot play (2 timed out, 4 failed, 7 none) closes it too and offers
/// the other ways to more coins (GetMoreGold: the Facebook login for a guest, the like page for a
/// player logged in). Parameter "0": offered because the coins ran out (its text the
/// not-enough reply's tipsContent); "1": from the game's video button (the player's tipsContent);
/// without tips, the coins the video gives.
/// </summary>
public class AdVideo_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel m_Text;

    private bool m_IfNotEnough;
    private bool m_IfPlaying;

    public void F_ShowAlert(string Parameter = "")
    {
        safeUseDB();
        m_IfNotEnough = Parameter == "0";
        string tips = m_IfNotEnough ? m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent : m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent;
        m_Text.text = tips != string.Empty ? tips : string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10065), m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId != EM_GAMEEVENT.MoneyNotEnoughAd || !m_IfPlaying)
        {
            return;
        }
        int code = (int)Parameter1;
        if (code == 3)
        {
            m_IfPlaying = false;
            UnregisterObjEvent(this);
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true, string.Empty, m_IfNotEnough);
            gameObject.SendMessage("OnClickBack");
        }
        else if (code == 2 || code == 4 || code == 7)
        {
            m_IfPlaying = false;
            UnregisterObjEvent(this);
            gameObject.SendMessage("OnClickBack");
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GetMoreGold, m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin ? "2" : "1");
        }
    }

    void OnClickVideo()
    {
        if (m_IfPlaying)
        {
            return;
        }
        m_IfPlaying = true;
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
    }

    void OnDestroy()
    {
        if (m_IfPlaying)
        {
            UnregisterObjEvent(this);
        }
    }
}
