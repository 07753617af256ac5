/*
 * Drives a single-jackpot bar that shows three jackpot labels (Mini, Major, Mega) and a diamond
 * progress slider. InitOneJackPot loads the bar's textures and sounds from the current mission's
 * resource pack and shows the starting values; Start registers for game events and applies the
 * layout for the bar type. On slotsResultOk, or OneJackPot with parameter 1, StartMove makes each
 * label count toward its target over 40 seconds in Update. OneJackPot with parameter 0 spawns one
 * OneJackPotPoint_pre per winning icon; EndWalletPoint, called from a point's TweenFinished, plays
 * the finish sound 0.5 s later. A further 0.1 s later the slider refreshes toward
 * OneJackPotGo/OneJackPotAll over 2 s, and DiamondPointEnd is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneJackPotBar_pre : ViewBase, EventHandler
{
    public GameObject MainObj;

    /// <summary>
    /// Indexed by V_OneJackPotType in Start, so it needs an entry for every type value in use; for
    /// bonus type "1", entry 0 is also moved and rescaled.
    /// </summary>
    public GameObject[] EffList;


    public GameObject Icon_16Pre;
    public GameObject OneJackPotPointPre;

    //第二层
    public UISprite BGUp;//上方背景
    public UISprite BGDown;//下方背景
    public GameObject BGDownFather;//下方背景父物体
    public UISprite BGOld;//最下方背景

    public UISlider DiamondSlide;

    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel MegaValue;

    public UILabel MegaMinBetLab;
    public GameObject MegaMinBet;

    private MissionDB.MissionInfo m_myMission;//当前关卡

    private double m_JackPotDataMini;//当前钻石升级Minor
    private double m_JackPotDataMajor;//当前钻石升级Major
    private double m_JackPotDataMega;//当前钻石升级Mega


    bool m_IsPlayedDiamondStartEff;
    bool m_IsPlayedDiamondFinishEff;

    //音效
    public UnityEngine.AudioClip DiamondFinishAudioDef;     //钻石数量满的状态下出现一个图标时 结束Finish
    public UnityEngine.AudioClip DiamondStartAudioDef;    //钻石数量满的状态下出现一个图标时 开始Start
    private UnityEngine.AudioClip m_DiamondFinishAudio;   //钻石数量满的状态下出现一个图标时 结束Finish
    private UnityEngine.AudioSource m_DiamondFinishSource;   //钻石数量满的状态下出现一个图标时 结束Finish
    private UnityEngine.AudioClip m_DiamondStartAudio; //钻石数量满的状态下出现一个图标时 开始Start
    private UnityEngine.AudioSource m_DiamondStartSource; //钻石数量满的状态下出现一个图标时 开始Start

    /// <summary>
    /// Maps an icon index to the number shown on that icon's flying point; it is assigned the
    /// V_OneJackPotPos dictionary itself, so both names refer to the same object.
    /// </summary>
    Dictionary<int, int> m_CreatPosList = new Dictionary<int, int>();

    List<Icon_16Anim_pre> Icon_16Scr = new List<Icon_16Anim_pre>();


    List<OneJackPotPoint_pre> OneJackPotPoitnScr = new List<OneJackPotPoint_pre>();


    /// <summary>
    /// Two chained timers run after the points land: m_IfPointFinish waits m_DiamondFinishTime, and
    /// then m_IfDelayCollect waits m_DelayCollectTime before the slider update.
    /// </summary>
    bool m_IfPointFinish = false;
    float m_DiamondFinishTime = 0.5f;
    float m_DiamondFinishTimeGo = 0f;

    bool m_IfDelayCollect = false;
    float m_DelayCollectTime = 0.1f;
    float m_DelayCollectTimeGo = 0f;


    /// <summary>
    /// Counters 1 to 3 animate the Mini, Major and Mega labels over 40 s each, and counter 4
    /// animates the slider over 2 s; each has a running flag, elapsed time, current value and
    /// per-second speed.
    /// </summary>
    bool m_IfStartJackPot1 = false;
    float m_StartJackPotTime1 = 40f;
    float m_StartJackPotGo1 = 0f;
    double m_JackPotValue1 = 0;
    double m_JackPotValueSpeed1 = 0;

    bool m_IfStartJackPot2 = false;
    float m_StartJackPotTime2 = 40f;
    float m_StartJackPotGo2 = 0f;
    double m_JackPotValue2 = 0;
    double m_JackPotValueSpeed2 = 0;

    bool m_IfStartJackPot3 = false;
    float m_StartJackPotTime3 = 40f;
    float m_StartJackPotGo3 = 0f;
    double m_JackPotValue3 = 0;
    double m_JackPotValueSpeed3 = 0;

    bool m_IfStartJackPot4 = false;
    float m_StartJackPotTime4 = 2f;
    float m_StartJackPotGo4 = 0f;
    /// <summary>
    /// Slider fraction, with m_JackPotValue4All as the target that counter 4 climbs toward.
    /// </summary>
    float m_JackPotValue4 = 0;
    float m_JackPotValue4All = 0;
    float m_JackPotValueSpeed4 = 0;

    // Use this for initialization
    void Start()
    {
        // Events are handled only after Start has registered these three; EffList is indexed by
        // the type with no range check.
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.OneJackPot, this);
        EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType].SetActive(true);

        // Bonus type "1" uses a different layout, moving the labels, the minimum-bet notice and
        // the backgrounds to fixed local positions.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            MiniValue.transform.localPosition = new Vector3(390f, 336f, -12f);
            MajorValue.transform.localPosition = new Vector3(-350f, 336f, -12f);
            MegaValue.transform.localPosition = new Vector3(18f, 336f, -12f);
            EffList[0].transform.localPosition = new Vector3(23f, -5f, 90f);
            EffList[0].transform.localScale = new Vector3(1.16f, 1.09f, 1.09f);

            MegaMinBet.transform.localPosition = new Vector3(44f, -14f, 0f);

            BGOld.transform.localPosition = new Vector3(231f, -228f, 0f);
            BGDown.transform.localPosition = new Vector3(23f, -239f, 1f);
            BGDown.transform.localScale = new Vector3(813f, 18f, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfStartJackPot1)
        {
            m_StartJackPotGo1 += Time.deltaTime;
            // The value rises linearly, for example from 50 toward 100 at 1.25 per second over 40
            // s; when time runs out it snaps to the exact target, which also absorbs any overshoot
            // from the last frame.
            m_JackPotValue1 += Time.deltaTime * m_JackPotValueSpeed1;
            if (m_StartJackPotGo1 >= m_StartJackPotTime1)
            {
                m_JackPotValue1 = m_JackPotDataMini;
                m_IfStartJackPot1 = false;
                m_StartJackPotGo1 = 0f;
            }
            // String 10235 serves as a format string whose {0} takes the value formatted as n2,
            // e.g. 1234.5 becomes 1,234.50 under the current culture's separators.
            MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue1.ToString("n2"));
        }

        if (m_IfStartJackPot2)
        {
            m_StartJackPotGo2 += Time.deltaTime;
            m_JackPotValue2 += Time.deltaTime * m_JackPotValueSpeed2;
            if (m_StartJackPotGo2 >= m_StartJackPotTime2)
            {
                m_JackPotValue2 = m_JackPotDataMajor;
                m_IfStartJackPot2 = false;
                m_StartJackPotGo2 = 0f;
            }
            MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue2.ToString("n2"));
        }

        if (m_IfStartJackPot3)
        {
            m_StartJackPotGo3 += Time.deltaTime;
            m_JackPotValue3 += Time.deltaTime * m_JackPotValueSpeed3;
            if (m_StartJackPotGo3 >= m_StartJackPotTime3)
            {
                m_JackPotValue3 = m_JackPotDataMega;
                m_IfStartJackPot3 = false;
                m_StartJackPotGo3 = 0f;
            }
            MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue3.ToString("n2"));
        }

        // The slider uses the same pattern and snaps to m_JackPotValue4All when its 2 s have
        // passed.
        if (m_IfStartJackPot4)
        {
            m_StartJackPotGo4 += Time.deltaTime;
            m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;
            if (m_StartJackPotGo4 >= m_StartJackPotTime4)
            {
                m_JackPotValue4 = m_JackPotValue4All;
                m_IfStartJackPot4 = false;
                m_StartJackPotGo4 = 0f;
            }
            DiamondSlide.sliderValue = m_JackPotValue4;
        }
        // Second stage: 0.1 s after the finish sound, the slider target is recomputed and
        // DiamondPointEnd is sent with null parameters.
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0;
                ChangeWalletValue();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            }
        }
        // First stage, armed by EndWalletPoint: after 0.5 s the played flag is cleared so the
        // finish sound can play again, and the collect stage is armed.
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0f;
                m_IfPointFinish = false;
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Targets come from the mission unless V_IfOneJackPotBonus is set, in which case
            // V_JackPotOld entries 0, 1 and 2 are used; with no current mission nothing changes.
            m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
            if (m_myMission != null)
            {
                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
                {
                    m_JackPotDataMini = m_myMission.OneJackPotMinor;//当前钻石升级Minor
                    m_JackPotDataMajor = m_myMission.OneJackPotMajor;//当前钻石升级Major
                    m_JackPotDataMega = m_myMission.OneJackPotMega;//当前钻石升级Mega
                }
                else
                {
                    m_JackPotDataMini = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[0];//当前钻石升级Minor
                    m_JackPotDataMajor = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[1];//当前钻石升级Major
                    m_JackPotDataMega = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[2];//当前钻石升级Mega
                }

                StartMove();
            }
        }
        else if (EventId == EM_GAMEEVENT.JackPotEnd)
        {
            ChangeStatus();
        }
        else if (EventId == EM_GAMEEVENT.OneJackPot)
        {
            // Parameter1 is unboxed to int, so it must be a boxed int. 0 spawns flying points from
            // V_OneJackPotPos. 1 sets all three targets to zero, and StartMove then drops any
            // positive label straight to 0 with zero speed. Other values are ignored.
            if ((int)Parameter1 == 0)
            {
                m_CreatPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos;
                InitOneJackPotPoint();
            }
            else if ((int)Parameter1 == 1)
            {
                m_JackPotDataMini = 0;//当前钻石升级Minor
                m_JackPotDataMajor = 0;//当前钻石升级Major
                m_JackPotDataMega = 0;//当前钻石升级Mega

                StartMove();
            }
        }
    }

    public void ActiveTitle(bool IfActive)
    {
        MainObj.SetActive(IfActive);
    }

    private void ChangeWalletValue()
    {
        // Both operands are cast to float so the fraction is not truncated: 3 of 10 gives 0.3. A
        // new fraction below the current one makes the slider jump down at once; otherwise it
        // climbs over m_StartJackPotTime4.
        m_JackPotValue4All = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
        if (m_JackPotValue4 > m_JackPotValue4All)
        {
            m_JackPotValue4 = m_JackPotValue4All;
        }
        else
        {
            m_IfStartJackPot4 = true;
            m_StartJackPotGo4 = 0f;
            m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
        }
        DiamondSlide.sliderValue = m_JackPotValue4;
    }

    /// <summary>
    /// 修改Bet状态
    /// </summary>
    private void ChangeBetStatus()
    {
        // The bet is compared with V_JackPotMinBet, and the notice and the shared flag are set
        // together so they always agree.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotMinBet)
        {
            MegaMinBet.SetActive(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = true;
        }
        else
        {
            MegaMinBet.SetActive(false);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfJackPotMinBetStart = false;
        }
    }

    public void EndWalletPoint()
    {
        // Called when a flying point finishes its tween; calls made before the 0.5 s timer fires
        // only keep the one pending stage armed and do not restart its time.
        m_IfPointFinish = true;
    }

    /// <summary>
    /// 初始化Icon_16奖励
    /// </summary>
    void InitIcon_16Point()
    {
        Icon_16Scr.Clear();
        // Spawns one Icon_16 effect for each key in m_CreatPosList, at that icon's position from
        // the reward config.
        foreach (int IconIndex in m_CreatPosList.Keys)
        {
            Vector3 IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IconIndex);
            CreateIcon_16Point(IconPos);
        }
    }

    /// <summary>
    /// 创建Icon_16奖励
    /// </summary>
    /// <param name="Pos">起始位置</param>
    void CreateIcon_16Point(Vector3 Pos)
    {
        GameObject NewObj = (GameObject)Instantiate(Icon_16Pre);
        NewObj.name = "new_Icon_16";
        NewObj.transform.parent = this.transform;
        // Starts at the icon's world position with z set to -5, and F_Init gets this bar's local x
        // and y as the end point along with this GameObject.
        NewObj.transform.position = new Vector3(Pos.x, Pos.y, -5f);
        NewObj.transform.localScale = new Vector3(1f, 1f, 1f);
        Icon_16Anim_pre NewObjScr = NewObj.GetComponent<Icon_16Anim_pre>();
        float endx = this.transform.localPosition.x;
        float endy = this.transform.localPosition.y;
        if (NewObjScr != null)
        {

            NewObjScr.F_Init(endx, endy, -5f, this.gameObject);
            Icon_16Scr.Add(NewObjScr);
        }
    }


    /// <summary>
    /// Icon16特效播放完毕
    /// </summary>
    public void EndIcon16_Anim()
    {
        InitOneJackPotPoint();
    }

    /// <summary>
    /// 初始化OneJackPot奖励
    /// </summary>
    void InitOneJackPotPoint()
    {
        // Clearing the flag here lets the start sound play once per batch rather than once per
        // point.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        OneJackPotPoitnScr.Clear();
        foreach (int IconIndex in m_CreatPosList.Keys)
        {
            Vector3 IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IconIndex);
            // Each point gets the count stored for its icon index as the number it shows.
            CreateOneJackPotPoint(IconPos, m_CreatPosList[IconIndex]);
        }
    }


    /// <summary>
    /// 创建OneJackPot奖励
    /// </summary>
    /// <param name="Pos">起始位置</param>
    void CreateOneJackPotPoint(Vector3 Pos, int Num)
    {
        GameObject NewObj = (GameObject)Instantiate(OneJackPotPointPre);
        NewObj.name = "WalletPointPre";
        NewObj.transform.parent = this.transform;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
            // The reel position is scaled by 0.9 and made relative to this bar, and types other
            // than 1 add an offset of +25, -25. Example: Pos (100, 200) with the bar at (0, 50)
            // gives (90, 130) for type 1 and (115, 105) otherwise.
            NewObj.transform.localPosition = new Vector3(Pos.x * 0.9f - this.transform.localPosition.x, Pos.y * 0.9f - this.transform.localPosition.y, -1f);
        }
        else
        {
            NewObj.transform.localPosition = new Vector3(Pos.x * 0.9f - this.transform.localPosition.x + 25f, Pos.y * 0.9f - this.transform.localPosition.y - 25f, -1f);
        }
        NewObj.transform.localScale = new Vector3(1f, 1f, 1f);
        OneJackPotPoint_pre NewObjScr = NewObj.GetComponent<OneJackPotPoint_pre>();
        float startX = NewObj.transform.localPosition.x;
        float startY = NewObj.transform.localPosition.y;
        // The destination is BGOld's local position; the point's F_Init then shifts x further
        // left.
        float endX = BGOld.transform.localPosition.x;
        float endY = BGOld.transform.localPosition.y;
        if (NewObjScr != null)
        {
            NewObjScr.F_Init(startX, startY, endX, endY, Num);
            OneJackPotPoitnScr.Add(NewObjScr);
        }
    }

    /// <summary>
    /// 修改状态
    /// </summary>
    private void ChangeStatus()
    {
    }

    /// <summary>
    /// Writes the final targets straight to the labels, skipping the counting animation.
    /// </summary>
    private void OnEndMove()
    {
        MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMini.ToString("n2"));
        MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMajor.ToString("n2"));
        MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMega.ToString("n2"));
    }

    private void StartMove()
    {
        // A counter already above its target restarts from half of it, so labels never count down:
        // current 120 with target 100 restarts at 50 and climbs 1.25 per second. A counter at or
        // below its target climbs from where it is.
        if (m_JackPotValue1 > m_JackPotDataMini)
        {
            m_JackPotValue1 = m_JackPotDataMini / 2;
        }
        MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue1.ToString("n2"));
        m_JackPotValueSpeed1 = (m_JackPotDataMini - m_JackPotValue1) / m_StartJackPotTime1;
        m_IfStartJackPot1 = true;
        m_StartJackPotGo1 = 0;

        if (m_JackPotValue2 > m_JackPotDataMajor)
        {
            m_JackPotValue2 = m_JackPotDataMajor / 2;
        }
        MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue2.ToString("n2"));
        m_JackPotValueSpeed2 = (m_JackPotDataMajor - m_JackPotValue2) / m_StartJackPotTime2;
        m_IfStartJackPot2 = true;
        m_StartJackPotGo2 = 0;

        if (m_JackPotValue3 > m_JackPotDataMega)
        {
            m_JackPotValue3 = m_JackPotDataMega / 2;
        }
        MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotValue3.ToString("n2"));
        m_JackPotValueSpeed3 = (m_JackPotDataMega - m_JackPotValue3) / m_StartJackPotTime3;
        m_IfStartJackPot3 = true;
        m_StartJackPotGo3 = 0;
    }

    #region 初始化

    public void InitOneJackPot()
    {
        safeUseDB();
        initSoundEff();

        // Loads the textures named OneJackPotBar, OneJackPotPro and OneJackPotHead from the
        // current mission's resource pack into the top, progress and head sprites. The rest of the
        // bar reads m_myMission, which is set here.
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        string resName = "OneJackPotBar";
        string missionName = m_myMission.name;//当前关卡名称
        Texture2D IconTexture1 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, resName, IconTexture1, "AllPngWH", string.Empty);
        BGUp.MakePixelPerfect();

        resName = "OneJackPotPro";
        Texture2D IconTexture2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGDown, resName, IconTexture2, "AllPngWH", string.Empty);
        // The progress sprite gets a fixed size, and type 1 gets a narrower size and a moved
        // parent.
        BGDown.transform.localScale = new Vector3(828f, 22f, 1f);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
            BGDown.transform.localScale = new Vector3(815f, 22f, 1f);
            BGDown.transform.localPosition = new Vector3(4f, -236f, 1f);
            BGDownFather.transform.localPosition = new Vector3(-410f, -12f, 0f);
        }

        resName = "OneJackPotHead";
        Texture2D IconTexture3 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGOld, resName, IconTexture3, "AllPngWH", string.Empty);
        BGOld.MakePixelPerfect();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
            BGOld.transform.localPosition = new Vector3(0f, -230f, 0f);
        }

        if (m_myMission != null)
        {
            m_JackPotDataMini = m_myMission.OneJackPotMinor;//当前钻石升级Minor
            m_JackPotDataMajor = m_myMission.OneJackPotMajor;//当前钻石升级Major
            m_JackPotDataMega = m_myMission.OneJackPotMega;//当前钻石升级Mega
            // Counters start equal to their targets, so a StartMove with unchanged targets gives
            // zero speed.
            m_JackPotValue1 = m_JackPotDataMini;
            m_JackPotValue2 = m_JackPotDataMajor;
            m_JackPotValue3 = m_JackPotDataMega;

            MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMini.ToString("n2"));
            MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMajor.ToString("n2"));
            MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), m_JackPotDataMega.ToString("n2"));

            // The slider starts at the saved fraction without animation, e.g. 3 of 10 shows 0.3.
            m_JackPotValue4 = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
            DiamondSlide.sliderValue = m_JackPotValue4;
        }
    }

    #endregion

    #region 特效音效
    void initSoundEff()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Mission-specific CollectStart and CollectFinish clips replace the inspector defaults
        // when the resource pack has them.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }

    /// <summary>
    /// 播放钻石收集结束音效
    /// </summary>
    void PlayDiamondFinishEff()
    {
        // Plays only when the effect setting is non-zero, and only once until the caller clears
        // the played flag.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_IsPlayedDiamondFinishEff)
            {
                m_IsPlayedDiamondFinishEff = true;
                m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
            }
        }

    }

    void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (!m_IsPlayedDiamondStartEff)
            {
                m_IsPlayedDiamondStartEff = true;
                m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
            }
        }
    }

    /// <summary>
    /// A source is stopped only if one was started and it is still playing.
    /// </summary>
    void StopDiamondFinishEff()
    {
        if (m_DiamondFinishSource != null)
        {
            if (m_DiamondFinishSource.isPlaying)
            {
                m_DiamondFinishSource.Stop();
            }
        }
    }

    void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null)
        {
            if (m_DiamondStartSource.isPlaying)
            {
                m_DiamondStartSource.Stop();
            }
        }
    }
    #endregion
}
