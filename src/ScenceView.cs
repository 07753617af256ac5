using UnityEngine;

/// <summary>
/// The lobby ("Scence"), where a returning player lands under the top bar
/// (GoldGiftsFriendBox_pre): it lays out the propaganda boxes of the loading reply, one
/// ActivityPanel_pre each, shows the bag when rewards wait in it (CheckBag) and asks for the daily
/// bonus, which opens (DayBouns2) when the server says it is due (CheckDayBonus).
/// </summary>
public class ScenceView : ViewBase, EventHandler
{
    public Transform ActivityRoot;
    public GameObject ActivityPanelPre;

    /// <summary>
    /// The boxes stand in a row, this far apart.
    /// </summary>
    private float m_ActivityItemW = 260f;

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
        if (m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum > 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CheckBag);
        }
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
    }

    void Update()
    {
        F_CheckBackKey();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckDayBonus)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBouns2);
        }
    }
}
