using UnityEngine;

/// <summary>
/// Double or nothing (DoubleGame, opened from the console's double button with the last win as
/// the stake in V_DoubleGameValue): the player picks one of two (OnClick0, OnClick1; the pick is
/// wm's type), the server's answer (DoubleGame) doubles the stake or loses it, and after
/// m_ShowTime the alert closes with OK, on which the console moves the balance. Before a pick,
/// OnClickClose (or the back key) declines: forgo, nothing changes.
/// </summary>
public class DoubleGame_pre : ViewBase, AlertHandler, EventHandler
{
    public Lable_pre StakeLab;
    public Lable_pre ResultLab;
    public float m_ShowTime = 1.5f;

    private bool m_IfPicked;
    private bool m_IfEnd;
    private float m_ShowGo;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.DoubleGame, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        StakeLab.F_SetLabStr(m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString("n0"));
        ResultLab.F_SetLabId(81010);
    }

    public void F_ClosedAlert()
    {
        Close(EM_AlertRetVal.forgo);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DoubleGame && m_IfPicked && !m_IfEnd)
        {
            SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
            slots.V_DoubleGameValue = slots.V_DoubleGameResult ? slots.V_DoubleGameValue * 2 : 0;
            StakeLab.F_SetLabStr(slots.V_DoubleGameValue.ToString("n0"));
            ResultLab.F_SetLabId(slots.V_DoubleGameResult ? 81011 : 81012);
            m_IfEnd = true;
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void Update()
    {
        if (m_IfEnd)
        {
            m_ShowGo += Time.deltaTime;
            if (m_ShowGo >= m_ShowTime)
            {
                Close(EM_AlertRetVal.OK);
            }
        }
    }

    void OnClick0()
    {
        Pick(0);
    }

    void OnClick1()
    {
        Pick(1);
    }

    private void Pick(int index)
    {
        if (m_IfPicked)
        {
            return;
        }
        m_IfPicked = true;
        m_ControlMgr.m_DBMgr.m_slotsDB.F_DoubleGameServer(index);
    }

    void OnClickClose()
    {
        if (!m_IfPicked)
        {
            Close(EM_AlertRetVal.forgo);
        }
    }

    private void Close(EM_AlertRetVal retVal)
    {
        m_IfEnd = false;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(retVal);
    }
}
