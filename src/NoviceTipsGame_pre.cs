using UnityEngine;

/// <summary>
/// The first level's tutorial hints: F_Init shows the first one, each step done (bet up, bet down,
/// spin) shows the next, and once the tutorial spin's result has been shown (OnSpinOK) the
/// tutorial is over: the hints close and the next spins are played on the server.
/// </summary>
public class NoviceTipsGame_pre : ViewBase
{
    public UILabel m_TipsLab;

    public void F_Init()
    {
        safeUseDB();
        ShowTip(80001);
    }

    public void OnAddOK()
    {
        ShowTip(80002);
    }

    public void OnMinusOK()
    {
        ShowTip(80002);
    }

    public void OnSpin()
    {
        ShowTip(80003);
    }

    public void OnSpinOK()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
        gameObject.SetActive(false);
    }

    private void ShowTip(int strId)
    {
        m_TipsLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(strId);
    }
}
