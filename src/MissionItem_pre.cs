using UnityEngine;

/// <summary>
/// A level's button in the lobby, showing its name. A click asks for the level
/// (V_WantEnterMission), gets its resource pack (downloaded when it is not there yet) and opens
/// the level on its icons and lines, as the loading screen opens the first level.
/// </summary>
public class MissionItem_pre : ViewBase
{
    public UILabel NameLab;

    private int m_Id;

    public void F_InitMission(MissionDB.MissionInfo mission)
    {
        m_Id = mission.Id;
        NameLab.text = mission.name;
    }

    void OnClick()
    {
        m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_Id;
        MissionDB.MissionInfo mission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(m_Id);
        m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(mission.DownUrl, "ms/" + mission.name + ".assetbundle", mission.name, LoadResFinsh_CallBack);
    }

    private void LoadResFinsh_CallBack(string xml)
    {
        if (xml != "0")
        {
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;
            return;
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission));
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game");
    }
}
