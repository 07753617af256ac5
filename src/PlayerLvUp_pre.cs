using UnityEngine;

/// <summary>
/// The level-up alert (PlayerLvUp, opened with the new level): its CountLevel shows the step from
/// the old level to the new one, with the new level's exp, its bonus and top bet and the level it
/// opens next.
/// Closing (its own button, or CountLevel's, which sends OnClick here) counts the bonus up on the
/// balance (LevelUpAddCoinAinm) while it is still held back.
/// </summary>
public class PlayerLvUp_pre : ViewBase, AlertHandler
{
    public CountLevel_pre CountLevel;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
        int level = int.Parse(Parameter);
        string next = lv.V_NextOpenMission.Count > 0 ? lv.V_NextOpenMission[0] : string.Empty;
        CountLevel.InitCountLevel(level - 1, level - 1, level, m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, next,
            lv.V_MaxExp.ToString("n0"), lv.V_LvUpGetBonus.ToString("n0"), lv.V_MaxBet.ToString("n0"), true);
    }

    public void F_ClosedAlert()
    {
        OnClick();
    }

    void OnClick()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "0", null);
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }
}
