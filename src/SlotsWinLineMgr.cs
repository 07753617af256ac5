using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the spin's winning lines once the reels stop (SpinEnd), a label a line: the line, the
/// icon, how many and the line's bonus; a scatter (line 0) shows where its icons stand.
/// StartSpin clears them.
/// </summary>
public class SlotsWinLineMgr : ViewBase, EventHandler
{
    private List<GameObject> m_Lines = new List<GameObject>();

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
    }

    public void StartSpin()
    {
        foreach (GameObject line in m_Lines)
        {
            Destroy(line);
        }
        m_Lines.Clear();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId != EM_GAMEEVENT.SpinEnd)
        {
            return;
        }
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        DBManager db = m_ControlMgr.m_DBMgr;
        for (int i = 0; i < slots.V_WinRuleNum; i++)
        {
            int lineId = slots.F_GetLineIdByIndex(i);
            string text = lineId == 0
                ? string.Format(db.F_GetStrById(83101), slots.F_GetWinIconNumByLine(i), slots.F_GetWinIconIdByLine(i), slots.F_GetLineIdListByIndex(i))
                : string.Format(db.F_GetStrById(83102), lineId, slots.F_GetWinIconNumByLine(i), slots.F_GetWinIconIdByLine(i));
            string bonus = slots.F_GetLineBonusByIndex(i);
            if (bonus != string.Empty && bonus != "0")
            {
                text += string.Format(db.F_GetStrById(83103), bonus);
            }
            GameObject line = new GameObject("WinLine" + i);
            line.transform.parent = transform;
            line.AddComponent<UILabel>().text = text;
            m_Lines.Add(line);
        }
    }

    /// <summary>
    /// How big a win is against the spin's cost, as GameConsole times its count: five times the
    /// cost or more is a mid win, more than the cost a small win, anything else a tiny win; no win
    /// is none.
    /// </summary>
    public EM_WinRewardAudioStyle CheckWinRewardNumUseAudio(float winNum)
    {
        float cost = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        if (winNum <= 0)
        {
            return EM_WinRewardAudioStyle.none;
        }
        if (winNum >= cost * 5)
        {
            return EM_WinRewardAudioStyle.midWin;
        }
        if (winNum > cost)
        {
            return EM_WinRewardAudioStyle.smallWin;
        }
        return EM_WinRewardAudioStyle.tinyWin;
    }
}
