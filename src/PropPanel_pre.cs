using UnityEngine;

/// <summary>
/// The in-game props (1001 wild, 1002 double coin): InitBox shows how many the player holds and
/// opens their buttons between spins; StartSpin closes them while the reels turn. A prop's button
/// sets it for the next spin and, until the player ticks them away, shows its tips (PropTips).
/// A prop purchase's result (GetBuyPropResult) shows the new counts at once.
/// </summary>
public class PropPanel_pre : ViewBase, EventHandler
{
    public UILabel WildNum;
    public UILabel DoubleNum;
    public BoxCollider WildBox;
    public BoxCollider DoubleBox;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        InitBox();
    }

    public void InitBox()
    {
        safeUseDB();
        int wild = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropWild);
        int coin = m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropDoubleCoin);
        WildNum.text = wild.ToString();
        DoubleNum.text = coin.ToString();
        WildBox.enabled = wild > 0;
        DoubleBox.enabled = coin > 0;
    }

    public void StartSpin()
    {
        WildBox.enabled = false;
        DoubleBox.enabled = false;
    }

    void OnClickWild()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseWild = true;
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "0");
        }
    }

    void OnClickDouble()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfUseCoin = true;
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropTips, "1");
        }
    }
}
