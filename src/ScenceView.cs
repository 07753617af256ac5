using UnityEngine;

/// <summary>
/// The lobby ("Scence"), where a returning player lands under the top bar
/// (GoldGiftsFriendBox_pre): it lays out the propaganda boxes of the loading reply, one
/// ActivityPanel_pre each, shows the bag when rewards wait in it (CheckBag) and asks for the daily
/// bonus, which opens (DayBouns2) when the server says it is due (CheckDayBonus). It lists the
/// levels of the loading reply, one MissionItem_pre button each, and asks for the activities some
/// seconds after it opens and then every few minutes, as the level does (ActiveOk).
/// </summary>
public class ScenceView : ViewBase, EventHandler
{
    public Transform ActivityRoot;
    public GameObject ActivityPanelPre;
    public Transform MissionRoot;
    public GameObject MissionItemPre;

    /// <summary>
    /// The boxes stand in a row, this far apart.
    /// </summary>
    private float m_ActivityItemW = 260f;
    /// <summary>
    /// The levels' buttons stand in a row, this far apart.
    /// </summary>
    private float m_MissionItemW = 300f;

    /// <summary>
    /// Starts at 170 against a 180 reload interval, so the first activity refresh runs about 10
    /// seconds after the lobby opens.
    /// </summary>
    private float m_ActivityPassTime = 170f;
    private float m_ActivityReUpdate = 180f;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckDayBonus, this);
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_PropagandaNum; i++)
        {
            string[] box = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(i);
            GameObject obj = (GameObject)Instantiate(ActivityPanelPre);
            obj.name = "Activity_" + i;
            obj.transform.parent = ActivityRoot;
            obj.transform.localPosition = new Vector3(i * m_ActivityItemW, 0, -1);
            ActivityPanel_pre panel = obj.GetComponent<ActivityPanel_pre>();
            panel.InitActivityPanel(i, box[0], int.Parse(box[1]), box[2]);
            if (box[3] != string.Empty)
            {
                panel.InitLab(box[3]);
            }
        }
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum; i++)
        {
            GameObject obj = (GameObject)Instantiate(MissionItemPre);
            obj.name = "Mission_" + i;
            obj.transform.parent = MissionRoot;
            obj.transform.localPosition = new Vector3(i * m_MissionItemW, 0, -1);
            obj.GetComponent<MissionItem_pre>().F_InitMission(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionByIndex(i));
        }
        if (m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum > 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CheckBag);
        }
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
    }

    void Update()
    {
        F_CheckBackKey();
        m_ActivityPassTime += Time.deltaTime;
        if (m_ActivityPassTime >= m_ActivityReUpdate)
        {
            m_ActivityPassTime = 0;
            m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckDayBonus)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBouns2);
        }
    }
}
