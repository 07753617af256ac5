/*
 * Shows a rule image for the current mission and fades it out after three seconds. Start loads the
 * image from the mission's resource pack into SpecImg under the "Rule" tag, then clears the
 * pending image name. Closing reports OK and frees the "Rule" resources.
 */
using UnityEngine;

public class ShowSpecRule_pre : ViewBase , AlertHandler , EventHandler
{
    public UISprite SpecImg;
    public TweenAlpha HideAnim;

    private float m_TimeCount  = 0;
    private float m_MaxShowTime = 3f;
    private bool m_IsHideInfo = true;
    
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        string tmpImg = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg;
        string tmpName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The resource pack is chosen by the current mission's name and the image by
        // V_SpecShowImg.
        Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpName,tmpImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpecImg, tmpImg, texture, "AllPngWH", "Rule");
        m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg = string.Empty;                
    }
    
    void Update()
    {
        if(m_IsHideInfo == true)
        {
            // Counts frame time; at 3 seconds the fade starts, once only, and EndDiaMondNOtice is
            // sent if a diamond bar name is set.
            m_TimeCount += Time.deltaTime;
            if(m_TimeCount >= m_MaxShowTime)
            {
                m_IsHideInfo = false;
                HideAnim.enabled = true;
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice , 0 , null );
                }
            }
        }
    }
        
    
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch(EventId)
        {
        // Escape is received but takes no action here.
        case EM_GAMEEVENT.EscCloseAlert:
            break;
        }
    }    
    
    private void AllHide()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK , string.Empty, string.Empty );
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Rule" , false);
    }

    public void F_ShowAlert(string Parameter)
    {
    }
    
    public void F_ClosedAlert()
    {
        safeUseDB();
        AllHide();
    }
}
