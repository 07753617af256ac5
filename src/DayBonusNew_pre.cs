/*
 * Runs a daily bonus popup in stages: a free prize wheel, then after a short delay a paid second
 * wheel, with a third panel offered if the player backs out of the second. F_ShowAlert either
 * shows the first wheel or, for parameter "1", requests collect status and waits; HandleEventMsg
 * turns CollectOk and CheckPay replies into a target slot, sets up an arctangent rotation curve,
 * and Update animates it frame by frame. A wheel only spins if its start flag (set by OnClickSpin
 * or OnClick299) is already set when the reply arrives. Every close path stops sounds, sends
 * ChangeSound 1, unregisters events and returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using LitJson;
using SimpleDebug;
using System.Xml.Serialization;
public class DayBonusNew_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// Highlight objects indexed by the position of each entry in V_VipWheel2; InitFirst activates
    /// the one whose level range contains the player's VIP level.
    /// </summary>
    public GameObject[] Effs;
    public GameObject amin;
    public GameObject First;
    public GameObject Second;
    public GameObject Third;
    public UILabel ThirdLab1;
    public UILabel ThirdLab2;
    public GameObject StartPre;
    public GameObject FirstPre;
    public GameObject SecondPre;

    public Transform TurntablePre;
    public GameObject ArrawPre;
    public BoxCollider SpinBox;
    public TweenPosition EndTween;

    public UILabel BonusText;
    public UILabel VipBonusText;
    public UILabel AllBonusText;
    public List<UILabel> TurntableList;
    public List<UILabel> VipNameList;
    public List<UILabel> VipValueList;
    /// <summary>
    /// Rotation state for the first wheel; m_dCurAngle is the z angle last applied, reset to 0 when
    /// a spin ends.
    /// </summary>
    private float m_dCurAngle = 0;
    private float m_dTime = 0;
    /// <summary>
    /// Time in seconds at which the arctangent curve is steepest, so the wheel spins fastest here;
    /// m_dCurveParam widens (larger) or sharpens (smaller) that peak.
    /// </summary>
    public float m_dCurveMid = 7;
    public float m_dCurveParam = 1;
    private float m_dCurveScale = 0;
    private float m_dCurveOffset = 0;
    public bool m_IfStartRotation = false;
    /// <summary>
    /// Total degrees for the next spin; starts at ten full turns and grows by the slot offset added
    /// in HandleEventMsg.
    /// </summary>
    public float m_dRotateAngle = 3600f;
    public float m_dwRotateTime = 15.0f;
    private bool m_IfStart = false;

    public AudioClip WheelSound;
    private AudioSource m_wheelSound = null;
    public AudioClip EndWheelSound;
    private AudioSource m_EndWheelSound = null;
    /// <summary>
    /// Snapshot of the day bonus data, refreshed from V_PlayerDayPayBonus in InitFirst, the FreeCC
    /// reply and InitSecond.
    /// </summary>
    private LevelDB.DayBonusPay m_PlayerDayBonus = new LevelDB.DayBonusPay();
    private Dictionary<string, string> m_VipWheel = new Dictionary<string, string>();
    private Dictionary<string, List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();


    /// <summary>
    /// Delay between closing the first wheel and showing the second; OnClickCloseFirst sets the
    /// flag and Update counts to 3 seconds.
    /// </summary>
    private bool m_IfDelaySecond = false;
    private float m_DelaySecondGo = 0.0f;
    private float m_DelaySecondTime = 3.0f;

    public Transform TurntablePre2;
    public UILabel Price2B;
    public GameObject ArrawPre2;
    public BoxCollider SpinBox2B;
    public TweenPosition EndTween2;

    public UILabel BonusText2;
    public UILabel VipBonusText2;
    public UILabel AllBonusText2;
    public List<UILabel> TurntableList2;
    private float m_dCurAngle2 = 0;
    private float m_dTime2 = 0;
    public float m_dCurveMid2 = 7;
    public float m_dCurveParam2 = 1;
    private float m_dCurveScale2 = 0;
    private float m_dCurveOffset2 = 0;
    public bool m_IfStartRotation2 = false;
    public float m_dRotateAngle2 = 3600f;
    public float m_dwRotateTime2 = 15.0f;
    private bool m_IfStart2 = false;
    /// <summary>
    /// Set when the player leaves the second panel for the third, so a successful purchase brings
    /// the second panel back.
    /// </summary>
    private bool m_IfBuyFormThree = false;
    /// <summary>
    /// Largest dayBonus2 value, shown on the third panel; it is never reset, so it keeps the
    /// maximum over repeated InitSecond calls.
    /// </summary>
    private int m_MaxNum = 0;

    public AudioClip BGSound;
    private AudioSource m_BGSound = null;

    /// <summary>
    /// Results of the free spin, multiplied together when the player collects.
    /// </summary>
    private int m_BonusTurnTable = 0;
    private float m_VipTurnTable = 0.0f;


    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        // Sent with 0 on open; every close path sends it again with 1.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, 0, null);
        PlayBGSound();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs InitSecond once, on the first frame after the accumulated time exceeds
        // m_DelaySecondTime.
        if (m_IfDelaySecond)
        {
            m_DelaySecondGo += Time.deltaTime;
            if (m_DelaySecondGo > m_DelaySecondTime)
            {
                m_DelaySecondGo = 0.0f;
                m_IfDelaySecond = false;
                InitSecond();
            }
        }
        if (m_IfStartRotation)
        {
            m_dTime += Time.deltaTime;
            if (m_dTime <= m_dwRotateTime)
            {
                // Example with defaults (mid 7, param 1, time 15) and a 3888 degree target: scale
                // is about 1352, so at t=0 the angle is 0, at t=7 it is about 1932, and at t=15 it
                // reaches 3888.
                m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                // Negated so the wheel turns toward negative z angles.
                m_dCurAngle = -m_dCurAngle;
                this.TurntablePre.localEulerAngles = new Vector3(0f, 0f, m_dCurAngle);
            }
            else
            {
                // The spin ends: the wheel keeps its last angle, the end tween plays, and the end
                // sound replaces the spinning sound when effects are on.
                m_IfStartRotation = false;
                m_dTime = 0;
                m_dCurAngle = 0;
                EndTween.enabled = true;
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    this.m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }
           
        }
        // Second wheel uses the same curve with its own fields, but shares the wheel and end sound
        // sources with the first.
        if (m_IfStartRotation2)
        {
            m_dTime2 += Time.deltaTime;
            if (m_dTime2 <= m_dwRotateTime2)
            {
                m_dCurAngle2 = m_dCurveScale2 * (Mathf.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                m_dCurAngle2 = -m_dCurAngle2;
                this.TurntablePre2.localEulerAngles = new Vector3(0f, 0f, m_dCurAngle2);
            }
            else
            {
                m_IfStartRotation2 = false;
                m_dTime2 = 0;
                m_dCurAngle2 = 0;
                EndTween2.enabled = true;
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    this.m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }

        }
      
    }

    /// <summary>
    /// Plays only when the effect setting is nonzero; any looping source still playing is stopped
    /// first, so only one copy loops.
    /// </summary>
    private void PlayBGSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
        }
    }

    private void StopBGSound()
    {
        if (m_BGSound != null && m_BGSound.isPlaying)
        {
            m_BGSound.Stop();
        }
    }
    private void OnDelayWheel()
    {
        FirstPre.SetActive(false);
        SecondPre.SetActive(true);
    }
    /// <summary>
    /// Parameter "1" skips the first wheel: it requests collect status and shows amin, and the
    /// FreeCall reply later hides amin and opens the second wheel.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        if (Parameter == "1")
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
            amin.SetActive(true);
            return;
        }
        this.First.SetActive(true);
        this.InitFirst();
 
    }
    /// <summary>
    /// Fills the first wheel: highlights the VIP tier, lists VIP multipliers and writes each slot's
    /// prize.
    /// </summary>
    private void InitFirst()
    {

        int i = 0;
        float vipValue = 0;
        this.m_VipWheel = m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel;
        this.m_VipWheel2 = m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel2;
        foreach (string str in m_VipWheel2.Keys)
        {
            List<int> levelRange = m_VipWheel2[str];
            // A one-element range is a boundary: index 0 lights when the level is at or below it,
            // index 5 when above; a two-element range is inclusive, so [3,5] lights for levels 3
            // to 5.
            if (levelRange.Count == 1)
            {
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= levelRange[0] && i == 0)
                {
                    Effs[i].SetActive(true);

                }
                else if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > levelRange[0] && i == 5)
                {
                    Effs[i].SetActive(true);
                }
            }
            if (levelRange.Count == 2)
            {
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= levelRange[0] && m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= levelRange[1])
                {
                    Effs[i].SetActive(true);

                }
            }
            
            i++;

        }

        i = 0;
        foreach (string str in m_VipWheel.Keys)
        {
            VipNameList[i].text = str;
            // float.Parse throws on non-numeric text.
            vipValue = float.Parse(m_VipWheel[str]);
            // Fractional multipliers keep two decimals and whole ones none: 1.5 becomes "X1.50", 2
            // becomes "X2".
            if ((vipValue - (int)vipValue) > 0)
            {
                VipValueList[i].text = ("X" + vipValue.ToString("n2"));
            }
            else
            {
                VipValueList[i].text = ("X" + vipValue.ToString("n0"));
            }
            i++;

        }

        m_PlayerDayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
        // Iterates by label count, so dayBonus needs at least as many entries, each parseable as
        // int.
        for (int j = 0; j < TurntableList.Count ; j++)
        {
            TurntableList[j].text = (int.Parse(m_PlayerDayBonus.dayBonus[j]).ToString("n0"));
        }
    }
    public void F_ClosedAlert()
    {
      
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId,
                              object Parameter1,
                              object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickCloseForgo();
        }
        if (EventId == EM_GAMEEVENT.CollectOk)
        {
            // FreeCall only advances when amin is showing, the state F_ShowAlert("1") sets up.
            if ((int)Parameter1 == (int)GetBonus.EM_State.FreeCall)
            {
                if (amin.activeSelf)
                {
                    amin.SetActive(false);
                    InitSecond();
                }
            }
            else if ((int)Parameter1 == (int)GetBonus.EM_State.FreeCC)
            {
             
                
                // The bonus values are stored even when no spin starts, so OnClickCollect can use
                // them.
                int slotIndex = 0;
                m_PlayerDayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
                this.m_BonusTurnTable = m_PlayerDayBonus.Bonus;
                this.m_VipTurnTable = m_PlayerDayBonus.VipBonus;
                if (m_IfStart)
                {
                    // If Bonus matches no entry, slotIndex stays 0 and the wheel stops on the first
                    // slot.
                    for (int i = 0; i < m_PlayerDayBonus.dayBonus.Count; i++)
                    {
                        // Compared as strings, so a slot matches only when its text equals the
                        // integer's plain decimal form.
                        if (m_PlayerDayBonus.dayBonus[i] == m_PlayerDayBonus.Bonus.ToString())
                        {
                            slotIndex = i;
                            break;
                        }
                    }

                    // Each prize slot is 24 degrees apart, so the wheel has 15 slots; adding 360
                    // minus slotIndex*24 lands that slot under the pointer. With slotIndex 3 it adds 288.
                    // The angle accumulates across spins and is never reset here.
                    m_dRotateAngle += (360 - (slotIndex * 24));
                    m_IfStartRotation = true;
                    // Offset makes the angle exactly 0 at t=0; dividing by the curve's span at
                    // m_dwRotateTime makes the angle reach m_dRotateAngle exactly then.
                    m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
                    m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                    BonusText.text = m_PlayerDayBonus.Bonus.ToString("n0");
                    // Example: VipBonus 1.5 shows "1.50", VipBonus 2 shows "2".
                    if ((m_PlayerDayBonus.VipBonus - (int)m_PlayerDayBonus.VipBonus) > 0)
                    {
                        VipBonusText.text = m_PlayerDayBonus.VipBonus.ToString("n2");
                    }
                    else
                    {
                        VipBonusText.text = ((int)m_PlayerDayBonus.VipBonus).ToString("n0");
                    }
                    // Product is truncated toward zero: Bonus 333 with VipBonus 1.5 gives 499.5,
                    // shown as 499.
                    AllBonusText.text = ((int)(m_PlayerDayBonus.Bonus * m_PlayerDayBonus.VipBonus)).ToString("n0");
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {

                        this.m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
            }
            else if ((int)Parameter1 == (int)GetBonus.EM_State.Fail)
            {
                // A failed collect restores the spin button and arrow so the player can try again.
                SpinBox.enabled = true;
                ArrawPre.SetActive(true);
            }
        }
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Gold above zero counts as a successful purchase; otherwise the whole popup closes.
            if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold  > 0)
            {

                if (m_IfBuyFormThree)
                {
                    this.Second.SetActive(true);
                    Third.SetActive(false);
                }
                // Integer division recovers the base prize: 30000 gold with VipBonus 3 gives
                // 10000, which is then matched against dayBonus2.
                long BonusNum = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold / m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus;

                // The spin button is disabled even when no spin starts because m_IfStart2 is
                // unset.
                SpinBox2B.enabled = false;
                ArrawPre2.SetActive(false);
                int slotIndex = 0;
                if (m_IfStart2)
                {
                    for (int i = 0; i < m_PlayerDayBonus.dayBonus2.Count; i++)
                    {
                        if (m_PlayerDayBonus.dayBonus2[i] == BonusNum.ToString())
                        {
                            slotIndex = i;
                            break;
                        }
                    }

                    // Same slot-to-angle mapping as the first wheel, on its own accumulating
                    // angle.
                    m_dRotateAngle2 += (360 - (slotIndex * 24));
                    m_IfStartRotation2 = true;
                    m_dCurveOffset2 = Mathf.Atan(-m_dCurveMid2 / m_dCurveParam2);
                    m_dCurveScale2 = m_dRotateAngle2 / (Mathf.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                    BonusText2.text = BonusNum.ToString("n0");
                    VipBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
                    AllBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {

                        this.m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
            }
            else
            {
                OnClickClose();
            }
        }
    }
    /// <summary>
    /// Closes the first wheel, which starts the delay to the second, and credits Bonus times
    /// VipBonus, truncated: 1000 and 1.5 give 1500.
    /// </summary>
    void OnClickCollect()
    {
        OnClickCloseFirst();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (int)(m_BonusTurnTable * m_VipTurnTable), true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly((long)(m_BonusTurnTable * m_VipTurnTable));
    }

    /// <summary>
    /// Closes the whole popup and credits the purchased gold as reported by the shop data.
    /// </summary>
    void OnClickCollect2()
    {
        OnClickClose();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold, true);
    }

    /// <summary>
    /// Hides only the first panel; the popup stays open and Update shows the second wheel after the
    /// delay.
    /// </summary>
    void OnClickCloseFirst()
    {
         if (m_wheelSound != null && m_wheelSound.isPlaying)
        {
            m_wheelSound.Stop();
        }
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }
        First.SetActive(false);
         m_IfDelaySecond = true;
    }

    /// <summary>
    /// The two labels use localized format strings filled with the largest second-wheel prize and
    /// the second price.
    /// </summary>
    void OnClickCloseSecond()
    {
        m_IfBuyFormThree = true;
        this.Second.SetActive(false);
        this.Third.SetActive(true);
        ThirdLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10281), m_MaxNum.ToString("n0"));
        ThirdLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10280), m_PlayerDayBonus.Price2);
       
    }

    /// <summary>
    /// Unlike OnClickCloseForgo, this leaves the wheel spinning sound alone and stops only the end
    /// sound.
    /// </summary>
    void OnClickClose()
    {
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, 1, null);
        StopBGSound();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    void OnClickCloseForgo()
    {
        if (m_wheelSound != null && m_wheelSound.isPlaying)
        {
            m_wheelSound.Stop();
        }
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, 1, null);
        StopBGSound();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
    /// <summary>
    /// m_IfStart is set before the request so the FreeCC reply starts the spin; disabling the
    /// button blocks a second request until a Fail reply re-enables it.
    /// </summary>
    void OnClickSpin()
    {
        m_IfStart = true;
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(1);
        SpinBox.enabled = false;
        ArrawPre.SetActive(false);
    }
    /// <summary>
    /// Fills the second wheel's prizes, tracks the largest for the third panel, shows the price and
    /// prepares the shop item Pid2 for purchase.
    /// </summary>
    void InitSecond()
    {
        Second.SetActive(true);
        m_PlayerDayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
        for (int i = 0; i < TurntableList2.Count; i++)
        {
            // Each dayBonus2 entry must parse as int and the list must cover every label.
            TurntableList2[i].text = (int.Parse(m_PlayerDayBonus.dayBonus2[i]).ToString("n0"));
            if (m_MaxNum < int.Parse(m_PlayerDayBonus.dayBonus2[i]))
            {
                m_MaxNum = int.Parse(m_PlayerDayBonus.dayBonus2[i]);
            }
        }
        Price2B.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_PlayerDayBonus.Price2);
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_PlayerDayBonus.Pid2);
    }
    /// <summary>
    /// Sets m_IfStart2 before buying, because the CheckPay handler spins the second wheel only when
    /// this flag is set.
    /// </summary>
    void OnClick299()
    {
        m_IfStart2 = true;
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_PlayerDayBonus.Pid2,
                                            10001,
                                            "PRODUCT_SKU_AND_USER_ID_AND_DATE",
                                            0);
    }

}
