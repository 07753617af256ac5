using UnityEngine;

/// <summary>
/// One row of an ended race's rank list: its place, marked when it is the player's own.
/// </summary>
public class EndRankInfo_pre : ViewBase
{
    public UILabel RankLab;
    public GameObject Mine;

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        int place = index + 1;
        RankLab.text = place.ToString("n0");
        Mine.SetActive(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank == place);
    }
}
