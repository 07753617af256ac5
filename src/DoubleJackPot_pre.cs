/*
 * Lets the player pick one of three jackpot options: Start reskins BGUp from the current level's
 * resource pack, each button stores its index in V_SelectedDoubleJackPot, and closing returns
 * forgo and releases resources tagged "JackPot".
 */
using UnityEngine;
using SimpleDebug;
using LitJson;

public class DoubleJackPot_pre : ViewBase, AlertHandler
{
    public UISprite BGUp;
    /// <summary>
    /// Stays 0 if closed by any path other than the three buttons, so option 0 is then recorded.
    /// </summary>
    private int m_OnClickIndex =0;

    void Start()
    {
        string AtlasName = "OneJackPotDouble";
        string LevelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(LevelName, AtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, AtlasName, tex, "AllPngWH", "JackPot");
        BGUp.MakePixelPerfect();
    }

    void Update()
    {

    }
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
    }
    public void F_ClosedAlert()
    {

    }
    void OnClick0()
    {
        m_OnClickIndex = 0;
        OnClickClose();
    }
    void OnClick1()
    {
        m_OnClickIndex = 1;
        OnClickClose();
    }
    void OnClick2()
    {
        m_OnClickIndex = 2;
        OnClickClose();
    }

    /// <summary>
    /// The selection is stored before the alert returns, so whatever reads the forgo result can see
    /// it.
    /// </summary>
    void OnClickClose()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = m_OnClickIndex;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("JackPot", false);
    }

}
