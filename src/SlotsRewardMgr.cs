using UnityEngine;

/// <summary>
/// Shows the spin's win once the reels stop (SpinEnd) and, after m_ShowTime (at once when nothing
/// was won), sends on what the result calls for: the end of a free-spin run (EndFreeSpinStart,
/// then EndFreeSpin 1), then CanSpin, so that GameConsole's buttons, auto spin and free spins go on.
/// Entering the level it sends CanSpin too, which unlocks the console.
/// </summary>
public class SlotsRewardMgr : ViewBase, EventHandler
{
    public UILabel m_WinLab;
    public float m_ShowTime = 1f;

    private bool m_IfShow;
    private float m_ShowGo;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        m_IfShow = true;
        m_ShowGo = m_ShowTime;
    }

    public void StartSpin()
    {
        m_WinLab.text = string.Empty;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId != EM_GAMEEVENT.SpinEnd)
        {
            return;
        }
        float win = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        m_WinLab.text = win > 0 ? "$" + win.ToString("n0") : string.Empty;
        m_IfShow = true;
        m_ShowGo = win > 0 ? 0 : m_ShowTime;
    }

    void Update()
    {
        if (!m_IfShow)
        {
            return;
        }
        m_ShowGo += Time.deltaTime;
        if (m_ShowGo < m_ShowTime)
        {
            return;
        }
        m_IfShow = false;
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        if (slots.V_FirstEndFreeSpin)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart, null, null);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, 1, null);
            slots.V_FirstEndFreeSpin = false;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
    }
}
