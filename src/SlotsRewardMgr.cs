using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the spin's win once the reels stop (SpinEnd) and, after m_ShowTime (at once when nothing
/// was won), opens the popups the result calls for, one after another as each closes: a big win
/// (MageWinEff from m_MegaWinTimes the spin's cost, BigWinEff from m_BigWinTimes), all icons the
/// same (AllIconSame), a drop for the collect mission (DropCollectMis), a full diamond bar
/// (DiamondBonus, whose coins are then counted up), the double jackpot's pick when one of its
/// icons shows (DoubleJackPot), a won jackpot (OneJackPotBonus with its amount, after which the bar
/// empties), the end of a free-spin run (FreeSpinEnd) and the free spins the spin granted
/// (NewFreeSpin, with their number); jackpot points the result collects first fly to the bar
/// (OneJackPot, until DiamondPointEnd). A first place the spin took goes to the rank (AddRank 3
/// free spins, 4 five of a kind, 5 big win). Then it sends CanSpin, so that GameConsole's buttons,
/// auto spin and free spins go on; after NewFreeSpin it does not, as the popup's start sends
/// FreeSpin, which starts the first free spin. Entering the level it
/// readies the jackpot bar of a level that has one, shows the level's special rule
/// (SpecRuleShow) and sends CanSpin too, which unlocks the console.
/// </summary>
public class SlotsRewardMgr : ViewBase, EventHandler
{
    public UILabel m_WinLab;
    public OneJackPotBar_pre OneJackPotBar;
    public float m_ShowTime = 1f;
    public float m_BigWinTimes = 10f;
    public float m_MegaWinTimes = 25f;

    private bool m_IfShow;
    private float m_ShowGo;
    private List<KeyValuePair<EM_AlertStyle, string>> m_Alerts = new List<KeyValuePair<EM_AlertStyle, string>>();
    private EM_AlertStyle m_ShownAlert;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondPointEnd, this);
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        if (slots.V_OneJackPotName != string.Empty)
        {
            OneJackPotBar.InitOneJackPot();
        }
        else
        {
            OneJackPotBar.gameObject.SetActive(false);
        }
        if (slots.V_SpecShowImg != string.Empty)
        {
            AddAlert(EM_AlertStyle.SpecRuleShow, string.Empty);
        }
        m_IfShow = true;
        m_ShowGo = m_ShowTime;
    }

    public void StartSpin()
    {
        m_WinLab.text = string.Empty;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        if (EventId == EM_GAMEEVENT.DiamondPointEnd)
        {
            // The collected jackpot points have reached the bar.
            slots.V_OneJackPotPos.Clear();
            m_IfShow = true;
            return;
        }
        if (EventId != EM_GAMEEVENT.SpinEnd)
        {
            return;
        }
        float win = slots.V_LastWin;
        m_WinLab.text = win > 0 ? "$" + win.ToString("n0") : string.Empty;
        m_IfShow = true;
        m_ShowGo = win > 0 ? 0 : m_ShowTime;
        QueueAlerts(slots, win);
        if (slots.V_IfOneJackPotCollect && OneJackPotBar.gameObject.activeSelf)
        {
            slots.V_IfOneJackPotCollect = false;
            m_IfShow = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, 0, null);
        }
        SendRanks(slots);
    }

    private void QueueAlerts(SlotsMachineDB slots, float win)
    {
        if (win >= slots.V_PlayCost * m_MegaWinTimes)
        {
            slots.m_BigWinShow = true;
            AddAlert(EM_AlertStyle.MageWinEff, win.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (win >= slots.V_PlayCost * m_BigWinTimes)
        {
            slots.m_BigWinShow = true;
            AddAlert(EM_AlertStyle.BigWinEff, win.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (slots.V_IsMaxIconShow)
        {
            AddAlert(EM_AlertStyle.AllIconSame, string.Empty);
        }
        if (slots.V_IfDropCollect)
        {
            slots.V_IfDropCollect = false;
            AddAlert(EM_AlertStyle.DropCollectMis, string.Empty);
        }
        if (slots.V_IfGetDiamondBonus)
        {
            slots.V_IfGetDiamondBonus = false;
            AddAlert(EM_AlertStyle.DiamondBonus, string.Empty);
        }
        foreach (int icon in slots.V_DoubleJackPotIconList)
        {
            if (slots.F_IfIconContains(icon))
            {
                AddAlert(EM_AlertStyle.DoubleJackPot, string.Empty);
                break;
            }
        }
        if (slots.V_IfOneJackPotBonus)
        {
            slots.V_IfOneJackPotBonus = false;
            AddAlert(EM_AlertStyle.OneJackPotBonus, slots.V_OneJackPotBonusValue.ToString("n0"));
        }
        if (slots.V_FirstEndFreeSpin)
        {
            AddAlert(EM_AlertStyle.FreeSpinEnd, string.Empty);
        }
        if (slots.V_IsNewFreeSpin)
        {
            AddAlert(EM_AlertStyle.NewFreeSpin, slots.V_NewFreeSpin.ToString());
        }
    }

    private void SendRanks(SlotsMachineDB slots)
    {
        if (slots.V_IfTopFreeSpin)
        {
            slots.V_IfTopFreeSpin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, 3, null);
        }
        if (slots.V_IfTopFiveOfAKind)
        {
            slots.V_IfTopFiveOfAKind = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, 4, null);
        }
        if (slots.V_IfTopBigWin)
        {
            slots.V_IfTopBigWin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, 5, null);
        }
    }

    private void AddAlert(EM_AlertStyle style, string parameter)
    {
        m_Alerts.Add(new KeyValuePair<EM_AlertStyle, string>(style, parameter));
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
        if (m_Alerts.Count > 0)
        {
            m_ShownAlert = m_Alerts[0].Key;
            string parameter = m_Alerts[0].Value;
            m_Alerts.RemoveAt(0);
            m_ControlMgr.m_AlertMgr.F_ShowAlert(m_ShownAlert, parameter, gameObject, "EndAlert");
            return;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
    }

    /// <summary>
    /// A popup closed: its coins are counted up (DiamondBonus) or the jackpot bar empties
    /// (OneJackPotBonus), and the next popup, or the rest of the spin's end, follows; after
    /// NewFreeSpin, the last, the free spins have started.
    /// </summary>
    void EndAlert()
    {
        if (m_ShownAlert == EM_AlertStyle.DiamondBonus)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonus, null, null);
        }
        else if (m_ShownAlert == EM_AlertStyle.OneJackPotBonus)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, 1, null);
        }
        else if (m_ShownAlert == EM_AlertStyle.NewFreeSpin)
        {
            return;
        }
        m_IfShow = true;
        m_ShowGo = m_ShowTime;
    }
}
