/*
 * Drives a top-bar panel showing the player's gold and diamonds, a bag badge, and pig, shop, gift
 * and friend buttons. Start subscribes to three game events and shows the current values, and
 * HandleEventMsg reacts to those events. Gold changes are not shown at once: Update counts the
 * displayed gold toward the new value over time, and a bonus can show a '+N' popup. Update also
 * refreshes the bag badge on a 60-second timer. The click handlers open alert windows through the
 * alert manager, and most of them log a tracking event.
 */
using UnityEngine;

public class GoldGiftsFriendBox_pre : ViewBase, EventHandler
{
    /// <summary>
    /// 钻石
    /// </summary>
    public GameObject DiamObj;
    /// <summary>
    /// 猪
    /// </summary>
    public GameObject PigObj;

    public GameObject VipObj;
    public GameObject Vip2XObj;
    /// <summary>
    /// 金币数量
    /// </summary>
    public UILabel GoldNum;
    public UILabel GensNum;
    /// <summary>
    /// 变动金币数
    /// </summary>
    public TweenPosition GoldChangeObj;
    public ScenceAddCoins_pre addCoinsAnim;
    public UILabel BagNumLab;
    public GameObject BagFlags;
    public GameObject CollectMisFlags;
    /// <summary>
    /// Bag refresh period in seconds. The counter starts at 55, so the first timed refresh comes
    /// about 5 seconds after start and later ones every 60.
    /// </summary>
    private float m_updateBagTime = 60f;
    private float m_updateBagTimeGo = 55f;
    /// <summary>
    /// True while Update is counting the displayed gold toward m_newGoldNum.
    /// </summary>
    private bool m_StartChange;
    /// <summary>
    /// Direction of the running count. True counts up and stops once the value reaches the target;
    /// false counts down.
    /// </summary>
    private bool m_NewGoldAddNum;
    /// <summary>
    /// Gold currently shown, which lags behind the stored value while a count runs.
    /// </summary>
    private double m_GoldNum;
    private int m_GensNum;
    private double m_newGoldNum;
    private double m_ChangeGoldNum;
    /// <summary>
    /// Gold per second, taken from ChangeGoldSpeedByValue; negative when counting down.
    /// </summary>
    private double m_GoldChangeSpeed;
    /// <summary>
    /// Unrounded running total. m_GoldNum is its truncation, so small per-frame steps still
    /// accumulate.
    /// </summary>
    private double m_ChangeingGold;

    public TweenAlpha EffPreAlpha;
    public TweenScale EffPreScale;
    public UILabel MoveGoldNum;

    public GameObject Father;
    public UILabel LabX2;

    /// <summary>
    /// Set by OnlyAddCoinAdmin so the next increase in StartGoldChange plays the '+N' popup;
    /// cleared when the popup plays.
    /// </summary>
    private bool m_IsNeedAddCoinAnim;
    // Use this for initialization
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        // Initial values are shown directly, without counting.
        OnChangeEnd();
        OnChangeGensEnd();
        ChangeBagNum();
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo((int)EM_CtrlsType.DiamShop))
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= 5)
            {
                DiamObj.SetActive(true);
            }
        }

        // The pig sits at y 70 next to a visible diamond button. OnChangeGensEnd moves it to y -10
        // when that button is hidden.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo((int)EM_CtrlsType.Pig))
        {
            if (DiamObj.activeSelf)
            {
                PigObj.transform.localPosition = new Vector3(512, 70, -3);
            }
            PigObj.SetActive(true);
        }

        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo((int)EM_CtrlsType.Vip))
        {
            VipObj.SetActive(true);
            Vip2XObj.SetActive(true);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.PlayerInfoChange)
        {
            // A count starts only when shown and stored gold differ, so repeated events with the
            // same total do nothing.
            if (m_GoldNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint)
            {
                StartGoldChange();
            }
            if (m_GensNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
            {
                OnChangeGensEnd();
            }
        }
        else if (EventId == EM_GAMEEVENT.OnlyAddCoinAdmin)
        {
            // Parameter1 must hold a boxed int bonus and Parameter2 a bool, or the casts throw.
            // The bonus counts at double speed: +400 runs at 200 per second, about 2 seconds
            // instead of 4.
            m_IsNeedAddCoinAnim = true;
            StartGoldChange((int)Parameter1, (bool)Parameter2);
            m_GoldChangeSpeed *= 2;
        }
        else if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            int rate = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff((int)EM_ActiveType.DoubleGift);
            // When F_GetActiveEff returns -1, the x2 label is left unchanged.
            if (rate != -1)
            {
                LabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10146), rate.ToString("n0"));
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (m_StartChange)
        {
            // Example: counting from 1000 toward 1400 at 100 per second, the total passes 1400
            // after about 4 seconds and is then clamped.
            m_ChangeingGold += Time.deltaTime * m_GoldChangeSpeed;
            m_GoldNum = (long)m_ChangeingGold;
            if (m_NewGoldAddNum)
            {
                // An overshoot in either direction is clamped to the target, which also ends the
                // count.
                if (m_GoldNum >= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }
            else
            {
                if (m_GoldNum <= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }
            ShowGoldChange();
        }

        // The counter is reset to 0 after each refresh, so this test stays true and the timer
        // keeps running.
        if (m_updateBagTimeGo < m_updateBagTime)
        {
            m_updateBagTimeGo += Time.deltaTime;
            if (m_updateBagTimeGo >= m_updateBagTime)
            {
                m_updateBagTimeGo = 0;
                ChangeBagNum();
            }
        }
    }


    /// <summary>
    /// The collect-mission flag is cleared as soon as the window opens.
    /// </summary>
    private void OnClickBaoXiang()
    {
        CollectMisFlags.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CollectMission, string.Empty, null);
    }

    /// <summary>
    /// The collect-mission flag and the bag badge both follow stored values; a bag count of 0 or
    /// less hides the badge.
    /// </summary>
    private void ChangeBagNum()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectMis)
        {
            CollectMisFlags.SetActive(true);
        }
        else
        {
            CollectMisFlags.SetActive(false);
        }
        int BagNum = m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum;
        if (BagNum > 0)
        {
            BagNumLab.enabled = true;
            BagFlags.SetActive(true);
            BagNumLab.text = BagNum.ToString();
        }
        else
        {
            BagNumLab.enabled = false;
            BagFlags.SetActive(false);
        }
    }
    /// <summary>
    /// Dollar sign plus n0 grouping, so 12345 shows as $12,345 where the culture groups with
    /// commas.
    /// </summary>
    private void ShowGoldChange()
    {
        GoldNum.text = "$" + m_GoldNum.ToString("n0");
    }

    /// <summary>
    /// Hides the '+N' popup that StartGoldChange shows.
    /// </summary>
    private void AlphaEnd()
    {
        Father.SetActive(false);
    }

    private void StartGoldChange(int Bonus = 0, bool eff = false)
    {
        if (Bonus == 0)
        {
            // A bonus of 0 means resync with the stored points: the change is the gap between
            // shown and stored gold.
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
            m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
        }
        else
        {
            // A bonus that arrives during a count first jumps to the previous target, so bonuses
            // stack. Counting toward 1400 and then adding +200 targets 1600.
            if (m_StartChange)
            {
                m_GoldNum = m_newGoldNum;
            }
            m_newGoldNum = m_GoldNum + Bonus;
            m_ChangeGoldNum = Bonus;
        }

        if (m_ChangeGoldNum != 0)
        {
            if (m_ChangeGoldNum > 0)
            {
                m_NewGoldAddNum = true;
                m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
                m_ChangeingGold = m_GoldNum;
                m_StartChange = true;
                // For the popup, the tweens are reset and re-enabled so they replay, and the label
                // shows the gain, for example +400. With eff set, addCoinsAnim also plays.
                if (m_IsNeedAddCoinAnim)
                {
                    m_IsNeedAddCoinAnim = false;

                    if (eff)
                    {
                        addCoinsAnim.F_StartPlay(true);
                    }

                    EffPreAlpha.Reset();
                    EffPreAlpha.enabled = true;
                    EffPreScale.Reset();
                    EffPreScale.enabled = true;
                    MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
                    Father.SetActive(true);
                }
            }
            else
            {
                m_NewGoldAddNum = false;
                m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
                // A decrease from rest is not animated; the new value shows at once. Only a
                // decrease that arrives mid-count keeps counting, downward from the current value.
                if (!m_StartChange)
                {
                    m_GoldNum = m_newGoldNum;
                    ShowGoldChange();
                }
                else
                {
                    m_ChangeingGold = m_GoldNum;
                    m_StartChange = true;
                }
            }
        }
    }

    /// <summary>
    /// 点击猪
    /// </summary>
    private void OnClickPig()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_pig", "CLICK", "UI", 1);
    }
    /// <summary>
    /// 点击钱上的购买
    /// </summary>
    private void OnClickBuy()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
    }
    /// <summary>
    /// 点击钻石上的购买
    /// </summary>
    private void OnClickBuyDiam()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PropShop,"3");
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1);
    }

    private void OnClickGiftsSystem()
    {
        BagNumLab.enabled = false;
        BagFlags.SetActive(false);
        // Names CloseGiftSystem on this object as the callback. That handler rebuilds the badge
        // from m_BagDB.V_BagInfoNum, not from the V_BagNum that ChangeBagNum reads.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GiftsSystem, string.Empty, this.gameObject, "CloseGiftSystem");
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_gift", "CLICK", "UI", 1);
    }

    private void CloseGiftSystem()
    {
        if (m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum > 0)
        {
            BagNumLab.enabled = true;
            BagFlags.SetActive(true);
            BagNumLab.text = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum.ToString();
        }
        else
        {
            BagNumLab.enabled = false;
            BagFlags.SetActive(false);
        }
    }
    /// <summary>
    /// 请求fb朋友
    /// </summary>
    private void OnClickFriend()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteFriend);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1);
    }
    /// <summary>
    /// 请求fb送礼
    /// </summary>
    private void OnClickGift()
    {
        // Without V_IsFbLogin the click does nothing.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendGift);
        }
    }


    private void OnChangeEnd()
    {
        m_StartChange = false;
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        // While the novice flag is set and the novice-tips setting is 0, a fixed amount is shown
        // instead of the stored points: 7000 with V_IsFbLogin, otherwise 2000.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFNoviceShow && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==0)
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
            {
                m_GoldNum =7000;
                GoldNum.text = "$7000";
            }
            else
            {
                m_GoldNum = 2000; 
                GoldNum.text = "$2,000";
            }
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }
    }

    private void OnChangeGensEnd()
    {
        m_GensNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim;
        GensNum.text = m_GensNum.ToString("n0");

        // Below 5 diamonds the diamond button is hidden, and the pig, if visible, moves to y -10.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim < 5)
        {
            DiamObj.SetActive(false);
            if (PigObj.activeSelf)
            {
                PigObj.transform.localPosition = new Vector3(512, -10, -3);
            }
        }

    }

    /// <summary>
    /// Sets the count speed so that most changes take about 4 seconds. Within each power-of-ten
    /// band, up to half the band's top the speed is the change divided by 4; above that it is fixed
    /// at 3 times the band's base. For example, 400 gives 100 per second (4 s), while 800 gives 300
    /// (about 2.7 s). Changes of 10,000,000 or more use 60,000,000 per second. The sign is dropped,
    /// and callers negate the result for decreases.
    /// </summary>
    private double ChangeGoldSpeedByValue(double ChangeNum)
    {
        double speed = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        if (ChangeNum < 10)
        {
            if (ChangeNum > 5)
            {
                speed = 3;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 100)
        {
            if (ChangeNum > 50)
            {
                speed = 30;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 1000)
        {
            if (ChangeNum > 500)
            {
                speed = 300;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 10000)
        {
            if (ChangeNum > 5000)
            {
                speed = 3000;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 100000)
        {
            if (ChangeNum > 50000)
            {
                speed = 30000;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 1000000)
        {
            if (ChangeNum > 500000)
            {
                speed = 300000;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else if (ChangeNum < 10000000)
        {
            if (ChangeNum > 5000000)
            {
                speed = 3000000;
            }
            else
            {
                speed = ChangeNum / 4;
            }
        }
        else
        {
            speed = 60000000;
        }
        return speed;
    }

}
