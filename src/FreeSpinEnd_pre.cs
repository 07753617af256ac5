using UnityEngine;

/// <summary>
/// The end of a free-spin run (FreeSpinEnd): the run's number of spins and its total win, which the
/// free-spin panel shows too (EndFreeSpinStart); the level's FreeSpinAlert settings give its
/// background and where its number, total and button stand ("x,y"). While it is open the spin
/// button closes it too (FreeSpinShowSpin, FreeSpinClickSpinStart, and the console's
/// FreeSpinClickSpin back). Closing ends the run: EndFreeSpin 1 closes the panel and the console's
/// free-spin effects, and GoldChangeSpec has the console show the last spin's win it held back.
/// </summary>
public class FreeSpinEnd_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite BackImg;
    public UILabel FreeNumLab;
    public UILabel CoinLab;
    public UILabel TitleLab;
    public GameObject CloseBtn;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(70000 + (int)EM_AlertStyle.FreeSpinEnd);
        FreeNumLab.text = slots.V_EndFreeAllNum.ToString();
        CoinLab.text = ((int)slots.V_EndFreeWin).ToString("n0");
        if (slots.V_FreeSpinEndBg != string.Empty)
        {
            BackImg.spriteName = slots.V_FreeSpinEndBg;
            NewFreeSpin_pre.SetPos(FreeNumLab.transform, slots.V_FreeSpinEndPosNum);
            NewFreeSpin_pre.SetPos(CoinLab.transform, slots.V_FreeSpinEndPosCoin);
            NewFreeSpin_pre.SetPos(CloseBtn.transform, slots.V_FreeSpinEndPosButton);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, true, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpinStart, null, null);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.FreeSpinClickSpin)
        {
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, false, null);
        m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, 1, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec, null, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }
}
