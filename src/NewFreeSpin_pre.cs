using UnityEngine;

/// <summary>
/// The free spins a spin granted (NewFreeSpin, opened with their number): the level's FreeSpinAlert
/// settings give its background and where its number, start button and text stand ("x,y"). While it
/// is open the spin button starts the run too (FreeSpinShowSpin, FreeSpinClickSpinStart, and the
/// console's FreeSpinClickSpin back); starting closes it and sends FreeSpin, which starts the first
/// free spin.
/// </summary>
public class NewFreeSpin_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite BackImg;
    public UILabel FreeNumLab;
    public UILabel TitleLab;
    public GameObject StartBtn;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(70000 + (int)EM_AlertStyle.NewFreeSpin);
        FreeNumLab.text = Parameter;
        if (slots.V_FreeSpinStartBg != string.Empty)
        {
            BackImg.spriteName = slots.V_FreeSpinStartBg;
            SetPos(FreeNumLab.transform, slots.V_FreeSpinStartPosNum);
            SetPos(StartBtn.transform, slots.V_FreeSpinStartPosButton);
            SetPos(TitleLab.transform, slots.V_FreeSpinStartPosLab);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, true, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpinStart, null, null);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.FreeSpinClickSpin)
        {
            OnClickStart();
        }
    }

    void OnClickStart()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, false, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin, null, null);
    }

    /// <summary>Puts a part at a settings position ("x,y"); an empty one leaves it where the prefab has it.</summary>
    public static void SetPos(Transform part, string pos)
    {
        if (pos != string.Empty)
        {
            string[] xy = pos.Split(',');
            part.localPosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), part.localPosition.z);
        }
    }
}
