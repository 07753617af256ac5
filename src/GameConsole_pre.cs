/*
 * Runs the slot machine's control bar: it registers for game events in Start, reacts to them in
 * HandleEventMsg, and drives per-frame timers in Update that animate the gold and win labels, fade
 * spin sounds, and chain auto spins. A spin begins in ShortPressSpin (manual or auto) or
 * StartFreeSpin. Either one sets the buttons' locked state, sends StartSpin and starts the reel
 * panel chosen by V_SlotPanel. A later CanSpin event unlocks the buttons and starts the gold
 * count-up. The gold label (m_GoldNum) lags the stored points and steps toward m_newGoldNum each
 * frame, so StartGoldChange must set that target before Update can animate anything.
 */
using UnityEngine;

public class GameConsole_pre : ViewBase,EventHandler
{
    #region Public Varibles

    public GameObject BtnDouble;

    //菜单栏UI
    public UILabel BetTitle; //总押注额
    public SlotsWinLineMgr SlotsWinLineMgr;
    public SlotsRewardMgr SlotsRewardMgr;
    /// <summary>
    /// The four reel panels share one type; StartSpin starts only the one that matches
    /// m_slotsDB.V_SlotPanel, so each layout needs its own reference assigned here.
    /// </summary>
    public Slots_5_3Pre Slots_5_3Pre;
    public Slots_5_3Pre Slots_5_4Pre;
    public Slots_5_3Pre Slots_3_4_5Pre;
    public Slots_5_3Pre Slots_3_3_3Pre;
    public GameObject NoviceTipsActiveObj;
    public NoviceTipsGame_pre NoviceTipsObj;
    public PropPanel_pre SlotPropPanel;
    public UILabel PlayLine;
    public UILabel GoldNum;
    public UILabel Bet;
    public UILabel TotalBet;
    public UILabel WinNum;
    /// <summary>
    /// SpinBox and SpinBox2 are enabled and disabled together everywhere in this class, so both
    /// colliders always accept or refuse spin clicks as one.
    /// </summary>
    public BoxCollider SpinBox;
    public BoxCollider SpinBox2;
    public UISprite SpinBG;
    public BoxCollider AddBox;
    public UISprite AddBG;
    public UISprite FastClick;
    public BoxCollider MaxBetBox;  //点击增大Spin
    public UISprite MaxBetBG;
    public UISprite MaxClick;
    public BoxCollider MinBox;
    public UISprite MinBG;
    public BoxCollider BuyBox;
    public UISprite BuyBG;
    public BoxCollider PlayTableBox;
    public UISprite PlayTableBG;
    /// <summary>
    /// Played by StartGoldChange when m_IsNeedAddCoinAnim is set, and directly by the
    /// OnlyAddCoinAdminFloat event with a true or false argument.
    /// </summary>
    public ScenceAddCoins_pre AddCoinAnim;
    /// <summary>
    /// Started whenever the spin button becomes usable and stopped while a spin or an auto spin
    /// sequence is running.
    /// </summary>
    public WaitSpin_pre WaitSpinAnim;  //在等待时播放的动画

    public NoviceTipsGame_pre NoviceTipScr;

    public UISprite Auto500Pic;
    public UISprite Auto100Pic;
    public UISprite Auto50Pic;
    public UISprite Auto10Pic;
    public UISprite Auto5Pic;
    /// <summary>
    /// Opened by a long press on spin outside the tutorial; the OnClick5/10/50/100/500 handlers
    /// close it and start an auto spin run.
    /// </summary>
    public GameObject AutoSpinPlane;
    public UILabel AutoSpinNum;

    /// <summary>
    /// EffPreAlpha and EffPreScale are reset and then enabled, which replays the "+N" popup from
    /// its start each time coins are added.
    /// </summary>
    public TweenAlpha EffPreAlpha;
    public TweenScale EffPreScale;
    public UILabel MoveGoldNum;
    /// <summary>
    /// Parent of MoveGoldNum; it is activated with the popup and deactivated again by AlphaEnd.
    /// </summary>
    public GameObject GoleNumFather;

    public GameObject BuyEff;

    public GameObject InfoNotice;

    /// <summary>
    /// When the result multiplier is above 1, WinNumChange turns this off and on again so its
    /// effect restarts from the beginning.
    /// </summary>
    public GameObject Eff;

    /// <summary>
    /// Prefab cloned under PropDoubleFather each time a win uses the double-coin prop; the clones
    /// are not tracked by this class.
    /// </summary>
    public GameObject PropDoubleEff;

    public GameObject PropDoubleFather;

    /// <summary>
    /// Hidden by the first manual or free spin, and only if it is still active.
    /// </summary>
    public GameObject Hand;
    #endregion

    #region Private Varibles

    /// <summary>
    /// Set by a spin made in tutorial mode; the next CanSpin then counts the last win up as a bonus
    /// and starts the OnSpinOK timer.
    /// </summary>
    private bool m_ifNoviceTips;   //是不是新手提示
    /// <summary>
    /// Counts down only while m_noviceTipsStart is set and is never refilled, so only the first
    /// tutorial spin waits the full four seconds before the result is requested.
    /// </summary>
    private float m_noviceTipsTime = 4.0f;  //新手提示停留时间
    private bool m_noviceTipsStart;  //开始新手提示

    /// <summary>
    /// True while Update is stepping m_GoldNum toward m_newGoldNum; cleared once the target is
    /// reached or a new spin snaps the display.
    /// </summary>
    private bool m_StartChange;   //开始变化数字
    private bool m_isSpinRoll; //是否在Spin
    private bool m_IsWinChange; //是不是变化获奖倍数

    private bool m_ISCanNextFreeSpin;
    private bool m_IsNeedAddCoinAnim;

    //财富
    private double m_GoldNum;//当前金币数
    /// <summary>
    /// Target value of the gold animation; ShortPressSpin and StartFreeSpin copy it into m_GoldNum
    /// to finish any animation at once.
    /// </summary>
    private double m_newGoldNum;   //开始之前的金币数+变化的金币数
    /// <summary>
    /// Signed size of the pending change; its sign picks the direction and its size feeds the speed
    /// calculation.
    /// </summary>
    private double m_ChangeGoldNum; //变化金币数
    /// <summary>
    /// Gold units per second; StartGoldChange recalculates it, and several events then overwrite or
    /// multiply it.
    /// </summary>
    private double m_GoldChangeSpeed = 500;//金币变化速度
    /// <summary>
    /// Fractional running value; Update adds speed times delta time here and truncates it into
    /// m_GoldNum, so small speeds still move the label over several frames.
    /// </summary>
    private double m_ChangeingGold; //变化当中的金币
    /// <summary>
    /// Direction of the current animation; Update uses it to decide whether passing the target
    /// means going above or below it.
    /// </summary>
    private bool m_NewGoldAddNum;//是不是增加数字，如果是false那么就是减少数字

    /// <summary>
    /// Value shown on the WinNum label; zero or less clears the label.
    /// </summary>
    private float m_winNum;   //现在的连击数
    /// <summary>
    /// Target of the win count-up; StartSpin copies it into m_winNum so an unfinished count-up
    /// jumps to its end.
    /// </summary>
    private float m_NewWinNum;  //需要变化的倍数
    /// <summary>
    /// Running value of the win count-up; it only climbs and is clamped to m_NewWinNum.
    /// </summary>
    private float m_ChangeWinNum;  //更新之后的倍数
    /// <summary>
    /// Seconds the win label stays up after a spin starts before it is cleared and gold is
    /// recounted.
    /// </summary>
    private float m_WinStayCount = 1.0f;  //显示倍数之后多长时间不显示
    private float m_WinChangeSpeed = 400f;  //倍数变化速度
    /// <summary>
    /// Set by the StartSpin event and cleared by Update after m_WinStayCount seconds.
    /// </summary>
    private bool m_ShowAllWinNum;  //是不是显示所有倍数（计算所有连击之前先计算1倍的连击结果）
    private float m_WinTimeCount;  //计时器

    /// <summary>
    /// These strings are sprite names swapped onto the button backgrounds; each pair gives the
    /// usable and greyed look of one button.
    /// </summary>
    private string m_CanSpin = "spin"; //Spin能点
    private string m_SpinStop = "spinStop";  //Spin能停止
    private string m_NotSpin = "spinNot";     //Spin不能点

    private string m_FreeSpinCanSpin = "spinFree";

    private string m_CanAutoSpin = "AutoStop";
    private string m_NotAutoSpin = "AutoSpinNot";

    private string m_CanMaxBet = "MaxBet";   //增大之后Spin变化样式
    private string m_NotMaxBet = "MaxBetNot";

    private string m_CanAdd = "add";
    private string m_NotAdd = "addNot";

    private string m_CanMin = "minus";
    private string m_NotMin = "minusNot";

    private string m_CanBuy = "buy_icon";
    private string m_NotBuy = "NotBuyIcon";

    private string m_CanPlayTable = "PlayTable";
    private string m_NotPlayTable = "PlayTableGray";


    /// <summary>
    /// Free spin relay: CanSpin sets the flag, Update waits m_FreeSpinCoolTime, then sets
    /// m_ISCanNextFreeSpin, which calls StartFreeSpin later in that same frame.
    /// </summary>
    private bool m_IfFreeSpinCool;
    private float m_FreeSpinCoolGo;
    private float m_FreeSpinCoolTime = 0.1f;

    /// <summary>
    /// Delay between the GoldChangeSpec event and the actual StartGoldChange(0), so the label
    /// starts counting half a second later.
    /// </summary>
    private bool m_IfDelayoldNum;
    private float m_IfDelayoldNumGo;
    private float m_IfDelayoldNumTime = 0.5f;

    /// <summary>
    /// Wait between auto spins; CanSpin sets m_AutoSpinTime from the size of the last win and
    /// starts this timer.
    /// </summary>
    private bool m_IfAutoSpinGo;
    private float m_AutoSpinGo;
    private float m_AutoSpinTime = 0.5f;

    /// <summary>
    /// Used when the last result paid nothing noteworthy or came right after a free spin run ended.
    /// </summary>
    private float m_AutoSpinCoolTime = 0.1f;    //当前一转结束之后等待的时间
    /// <summary>
    /// Used for any win above the tiny tier; a tiny win instead waits V_TinyWinTime plus one
    /// second.
    /// </summary>
    private float m_AutoSpinCoolTimeLong = 4.0f;   //当前一转有大赢的时候等待的时间

    /// <summary>
    /// When set, Update sends AddCoinAnimEnd after m_addCoinAnim seconds; the level-up event can
    /// cancel it with "1".
    /// </summary>
    private float m_addCoinAnimCount;
    private bool m_ifAddCoinAnimStart;
    private float m_addCoinAnim = 2.0f;

    /// <summary>
    /// Non-tutorial spins set this; one second later Update calls F_RandFromServer to fetch the
    /// result.
    /// </summary>
    private bool m_ifSpining;   //判断是不是正在旋转
    private float m_spiningTimeGo;
    private float m_spiningTime = 1.0f;

    /// <summary>
    /// Tutorial only: two seconds after the CanSpin that follows a spin, NoviceTipScr.OnSpinOK is
    /// called.
    /// </summary>
    private bool m_onSpinOK;
    private float m_onSpinOKTimeGo;
    private float m_onSpinOKTime = 2.0f;

    /// <summary>
    /// Started by DiamondBonus; DiamondBonusEnd is sent when it runs out.
    /// </summary>
    private bool m_IfStartDiaBonus;
    private float m_StartDiaBonusTimeGo;
    private float m_StartDiaBonusTime = 4.0f;

    /// <summary>
    /// Each AudioSource below stays null until the sound manager first plays its clip; after that,
    /// PlaySpinEff reuses the source with Play.
    /// </summary>
    private AudioClip m_SpinAudio;
    private AudioSource m_SpinSource;
    /// <summary>
    /// Played when a win used the double-coin prop, and only when V_Effect is not zero.
    /// </summary>
    public AudioClip m_SpinAudioEff;
    /// <summary>
    /// Played when the auto spin panel is opened by a long press.
    /// </summary>
    public AudioClip m_AutoSpinAudioEff;

    private AudioClip m_PlusBtnAudio;

    private AudioClip m_MinusBtnAudio;

    private AudioClip m_FreeSpinAudio;
    private AudioSource m_FreeSpinSource;

    private AudioClip m_BGSoundAudio;
    private AudioSource m_BGSoundSource;

    private AudioClip m_BGFreeAudio;
    private AudioSource m_BGFreeSource;

    /// <summary>
    /// Hold timer for the spin button: OnClickSpin starts it, and once it reaches
    /// m_StartPressSpinTime Update treats the press as a long press.
    /// </summary>
    private bool m_IfStartPressSpin;
    private float m_StartPressSpinTimeGo;
    private float m_StartPressSpinTime = 1.0f;

    /// <summary>
    /// Long press marker set by Update just before it calls OnClickSpinRelease; that method clears
    /// it again at its end.
    /// </summary>
    private bool m_IfAutoSpin;  //判断是不是可以进行AutoSpin
    /// <summary>
    /// True while an auto spin run is active; StopAutoSpin, MoneyNotEnoughInAutoSpin and a click on
    /// the auto spin button clear it.
    /// </summary>
    private bool m_IfAutoSpinGoing; //判断是不是现在正在AutoSpin

    /// <summary>
    /// Update sets this and consumes it later in the same frame to start the next auto spin.
    /// </summary>
    private bool m_IfStartNextAutoSpin;

    /// <summary>
    /// Set by StopAutoSpin so the spin still rolling finishes; once its wait ends,
    /// m_IfAutoSpinLastTimeEnd restores the buttons on the next frame.
    /// </summary>
    private bool m_IfAutoSpinLastTime;
    private bool m_IfAutoSpinLastTimeEnd;

    /// <summary>
    /// Only shown or hidden when m_ShopDB.V_BuyEffect is "1"; every button-state method repeats
    /// that check.
    /// </summary>
    public GameObject BuyEffect;

    #region DelaySpin Varibles
    /// <summary>
    /// True while the spin button acts as a stop button for the current manual or free spin; only
    /// set outside tutorial mode, and never during auto spin.
    /// </summary>
    private bool m_CanStop;
    /// <summary>
    /// Set by FreeSpinClickSpinStart; the next release of the spin button in free spin mode
    /// consumes it.
    /// </summary>
    private bool m_IfFreeSpinClickSpin;   //判断免费Spin模式下是不是已经点击停止
    /// <summary>
    /// Countdown after which the spin loop sound is paused; m_DelayPause3 marks the one-time volume
    /// drop two seconds earlier.
    /// </summary>
    private bool m_DelayPause;  //当连续Spin的时候延时停止一下
    private bool m_DelayPause3;  //当连续Spin的时候延时停止一下

    private float m_DelayPauseGo;
    /// <summary>
    /// Total delay in seconds; SpinEnd sets it to 8 or 5, DelaySpin can extend it, and each new
    /// spin resets it to 8.
    /// </summary>
    private float m_DelayPauseAll = 3.0f;  //用来控制spin延时的程度

    /// <summary>
    /// Set in Start so the background music starts m_DelayPauseAll2 seconds after entering the
    /// scene.
    /// </summary>
    private bool m_DelayPause2;  //进入游戏的时候延时播放背景音乐
    private float m_DelayPauseAll2 = 4.0f;  //开始播放背景音乐的延时时间
    private float m_DelayPauseGo2;
    #endregion


    //Not Click Some New Button
    public GameObject NotClickSpinObj;
    /// <summary>
    /// While set, NotClickSpinObj blinks on and off every m_NotClickSpinAll seconds until the first
    /// spin clears it.
    /// </summary>
    private bool m_StartNotClickSpin;
    private bool m_StartNotClickBool;
    private float m_NotClickSpinAll = 5.0f;  //用来控制spin延时的程度
    private float m_NotClickSpinGo;
    /// <summary>
    /// Toggled by OnClickFast and passed on as a FastMode event argument of 1 or 0.
    /// </summary>
    private bool m_ClickFast;

    //new hand
    private int m_SpinTimes;
    /// <summary>
    /// Shown on CanSpin during the new tutorial once m_SpinTimes reaches 3; the next spin hides it
    /// and resets the count.
    /// </summary>
    public GameObject BackHomenObj;


    //测试数据
    public float testSpinS = 1.0f;
    #endregion

    #region Unity API

    private void Awake()
    {
        // Called before the first m_ControlMgr.m_DBMgr access in this class.
        safeUseDB();
        // V_NoviceTips equal to 0 is tested all through this class as the tutorial mode, where
        // spins are scripted through NoviceTipScr.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipsActiveObj.SetActive(true);
            NoviceTipsObj.F_Init();
        }
    }
 
    // Use this for initialization
    void Start()
    {

        // Each registered event ID is handled in HandleEventMsg below; this object is both the
        // registrant and the handler.
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChangeFirst, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);

        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);


		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.LevelUpAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceEndAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.DelayCoinsAdd, this);

        RegisterEventHandle(EM_GAMEEVENT.DiamondBonus, this);
        RegisterEventHandle(EM_GAMEEVENT.GoldChangeSpec, this);

        RegisterEventHandle(EM_GAMEEVENT.StopWinSound, this);

        RegisterEventHandle(EM_GAMEEVENT.PlayTableInfo, this);

        RegisterEventHandle(EM_GAMEEVENT.FreeSpinShowSpin, this);

		RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin2, this);

        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdminFloat, this);

        RegisterEventHandle(EM_GAMEEVENT.Respin, this);

        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);

        RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);

        RegisterEventHandle(EM_GAMEEVENT.SpinSound, this);

        RegisterEventHandle(EM_GAMEEVENT.AddCoin, this);

         m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet;
                // V_PlayMiniGameGet is cleared once read, so it is subtracted at most once.
                if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet > 0)
                {
                    m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet = 0;
                }

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }

        // Fills the gold, total bet and bet labels from the DB before the buttons are set up.
        ShowAllInfo();
        CheckMaxBetTitle();

        // Marking a spin as in progress makes ChangeBtnState lock every button until the first
        // CanSpin event unlocks them.
        m_isSpinRoll = true;
        ChangeBtnState();

        InitScenceSpinEff();

        // Background music waits for the Update timer instead of starting immediately.
        m_DelayPause2 = true;

        InitInStart();


        // First visit in the new tutorial: the flag is set so this branch runs only once, and the
        // blinking spin hint starts; the matching analytics step is sent only once as well.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 = 1;
            m_StartNotClickSpin = true;
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("5_FirstMission", "TutorialStepNew", "TutorialNew", 1);
            }
        }
        else
        {
            m_StartNotClickSpin = false;
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("10_FirstMission", "TutorialStepNew", "TutorialNew", 1);
            }
        }
    }
    #endregion

    #region Private Functions

    #region Auto Spin
    /// <summary>
    /// Only raises the running flag; the overload that takes a count also sets the counter, the UI
    /// and the first spin.
    /// </summary>
    public void StartAutoSpin()
    {
        m_IfAutoSpinGoing = true;
    }
    #endregion


    /// <summary>
    /// Sets current and target to the same value, so the label changes at once with no count-up.
    /// </summary>
    public void AddCoins(int result)
    {
        Debuger.Log("AddCoins:" + result);
        m_winNum = result;
        m_NewWinNum = m_winNum;
        ShowWinNum();
    }

    /// <summary>
    /// Showing the double game button needs the DB flag and no auto spin, active or finishing;
    /// hiding it is unconditional.
    /// </summary>
    void SetDoubleGameBtn(bool Result)
    {
        if (Result)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame && !m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
            {
                BtnDouble.SetActive(Result);
            }
        }
        else
        {
            BtnDouble.SetActive(Result);
        }
    }


    void InitInStart()
    {
        // Clears bonus flags left from before, so StartGoldChange(0) does not subtract bonuses
        // that will never be animated here.
        m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
        m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
        // OpenRule above 1000 picks the localized format string 10290, otherwise 10282; both are
        // filled with the OpenRule value.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule > 1000)
        {
            PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10290),m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }
        else
        {
            PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10282),m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }
        // Missions with isNew 4 or 6 lock bet changes; every method that re-enables buttons
        // repeats this block afterwards.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// If a pause countdown is already running, it is lengthened: with 8 seconds set, DelaySpin(3)
    /// gives 11. Otherwise the spin sound starts (unless money is short) and the countdown is set
    /// to tempTime.
    /// </summary>
    public void DelaySpin(int tempTime)
    {
        if (m_DelayPause)
        {
            m_DelayPauseAll += tempTime;
        }
        else
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
            {
                PlaySpinEff();
            }
            m_DelayPause = true;
            m_DelayPause3 = true;
            m_DelayPauseAll = tempTime;
        }

    }

    /// <summary>
    /// Single dispatcher for every event registered in Start; Parameter1 and Parameter2 are cast to
    /// the type each event sends.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.slotsInfoChange:
                ShowAllInfo();
                CheckMaxBetTitle();
                break;
            case EM_GAMEEVENT.slotsInfoChangeFirst:
                ShowAllInfo2();
                break;
            case EM_GAMEEVENT.StopAutoSpinOutSide:
                if (m_IfAutoSpinGoing)
                {
                    StopAutoSpin();
                }
                break;
            case EM_GAMEEVENT.FreeSpinClickSpinStart:
                m_IfFreeSpinClickSpin = true;
                break;
            // Parameter1 is a 0 to 10 level scaled to 0 to 1: Update sends 3 near the end of a
            // spin for 0.3, then 10 for full volume.
            case EM_GAMEEVENT.SpinSound:
                if (m_SpinSource != null)
                {
                    m_SpinSource.volume = (int)Parameter1 / 10.0f;
                }
                if (m_FreeSpinSource != null)
                {
                    m_FreeSpinSource.volume = (int)Parameter1 / 10.0f;
                }
                if (m_BGSoundSource != null)
                {
                    m_BGSoundSource.volume = (int)Parameter1 / 10.0f;
                }
                if (m_BGFreeSource != null)
                {
                    m_BGFreeSource.volume = (int)Parameter1 / 10.0f;
                }
                break;
            // CanSpin marks the end of a spin. With free spins left, tutorial mode unlocks the
            // buttons; otherwise they stay locked and the short cool timer launches the next free
            // spin by itself.
            case EM_GAMEEVENT.CanSpin:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        m_isSpinRoll = false;
                    }
                    else
                    {
                        m_isSpinRoll = true;
                        m_IfFreeSpinCool = true;
                    }

                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            m_isSpinRoll = false;
                        }
                        else
                        {
                            m_isSpinRoll = true;
                            m_IfFreeSpinCool = true;
                        }
                    }
                    else
                    {
                        m_isSpinRoll = false;
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                        {
                            if (InfoNotice)
                            {
                                InfoNotice.SetActive(true);
                            }

                            m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                        }
                    }
                }
                else
                {
                    // In the new tutorial, after three spins the return-home prompt appears.
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0 && m_SpinTimes >= 3)
                    {
                        BackHomenObj.SetActive(true);
                    }
                    m_isSpinRoll = false;
                    // Outside tutorial mode, the info notice shows only once, because V_InfoNotice
                    // is set to 1 right after.
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                    {
                        if (InfoNotice)
                        {
                            InfoNotice.SetActive(true);
                        }

                        m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                    }
                }

                // In tutorial mode the last win is counted up as a bonus on top of the displayed
                // gold, and the OnSpinOK timer starts; otherwise the display is recounted to the
                // stored points.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ifNoviceTips)
                {
                    m_onSpinOK = true;
                    StartGoldChange((long)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                }
                else
                {
                    StartGoldChange(0);
                }

                // Auto spin branch: a pending free spin or respin pauses the run, with the counter
                // hidden; otherwise the next wait is computed.
                if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {
                        if (!m_isSpinRoll)
                        {
                            SlotPropPanel.InitBox();
                        }

                        ChangeBtnState();

                        if (AutoSpinNum.enabled)
                        {
                            AutoSpinNum.enabled = false;
                        }
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                        {
                            if (!m_isSpinRoll)
                            {
                                SlotPropPanel.InitBox();
                            }

                            ChangeBtnState();

                            if (AutoSpinNum.enabled)
                            {
                                AutoSpinNum.enabled = false;
                            }
                        }
                        else
                        {
                            // Respins ended while auto spin is still active: restore the counter
                            // and the auto-stop spin button before computing the wait.
                            if (m_IfAutoSpinGoing)
                            {
                                if (!AutoSpinNum.enabled)
                                {
                                    AutoSpinNum.enabled = true;
                                    SpinBox.enabled = true;
                                    SpinBox2.enabled = true;
                                    SpinBG.spriteName = m_CanAutoSpin;
                                }
                            }

                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                            {
                                // After a gold win, a tiny win waits V_TinyWinTime plus one second
                                // (2 gives 3 seconds) and any larger win waits the long 4 seconds;
                                // right after a free spin run ends, only the short wait applies.
                                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                                {
                                    EM_WinRewardAudioStyle tempStyle = SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                                    if (tempStyle == EM_WinRewardAudioStyle.tinyWin)
                                    {
                                        m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1;
                                    }
                                    else
                                    {
                                        m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                    }
                                }
                                else
                                {
                                    m_AutoSpinTime = m_AutoSpinCoolTime;
                                }
                                m_IfAutoSpinGo = true;
                            }
                            else
                            {
                                m_AutoSpinTime = m_AutoSpinCoolTime;
                                m_IfAutoSpinGo = true;
                            }
                        }
                    }
                    else
                    {
                        // Normal auto spin result: the counter and the stop-capable spin button
                        // come back if a free spin run had hidden them.
                        if (!AutoSpinNum.enabled)
                        {
                            AutoSpinNum.enabled = true;
                            SpinBox.enabled = true;
                            SpinBox2.enabled = true;
                            SpinBG.spriteName = m_CanAutoSpin;
                        }
                        if (m_IfAutoSpinGoing)
                        {

                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                            {
                                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                                {
                                    EM_WinRewardAudioStyle tempStyle = SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                                    if (tempStyle == EM_WinRewardAudioStyle.tinyWin)
                                    {
                                        m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1;
                                    }
                                    else
                                    {
                                        m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                    }
                                }
                                else
                                {
                                    m_AutoSpinTime = m_AutoSpinCoolTime;
                                }
                                m_IfAutoSpinGo = true;
                            }
                            else
                            {
                                m_AutoSpinTime = m_AutoSpinCoolTime;
                                m_IfAutoSpinGo = true;
                            }
                        }
                        else if (m_IfAutoSpinLastTime)
                        {
                            m_AutoSpinTime = 0;
                            m_IfAutoSpinGo = true;
                        }
                    }
                }
                else
                {
                    // Manual play: the auto counter is hidden, and missions flagged IfRespin keep
                    // the buttons locked.
                    if (AutoSpinNum.enabled)
                    {
                        AutoSpinNum.enabled = false;
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
                    {
                        m_isSpinRoll = true;
                    }
                    if (!m_isSpinRoll)
                    {
                        SlotPropPanel.InitBox();
                    }

                    ChangeBtnState();
                }






                // A nonzero V_GetScoreNumTemp skips one win-label update and is reset here, so
                // only the next result is affected.
                if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
                    {
                        // Big wins show the full amount at once instead of counting up, and
                        // multiply the gold speed StartGoldChange just set by five.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                        {
                            m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                            if (m_NewWinNum != m_winNum)
                            {
                                m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                                ShowWinNum();
                            }
                            m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                        }
                        else
                        {
                            WinNumChange();
                        }
                    }
                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = 0;
                }
                break;
            // Starts the next free spin at once and recounts gold to the stored points, then
            // updates the win label the same way CanSpin does.
            case EM_GAMEEVENT.FreeSpin:
                StartFreeSpin();
                StartGoldChange(0);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                    if (m_NewWinNum != m_winNum)
                    {
                        m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        ShowWinNum();
                    }
                    m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                }
                else
                {
                    WinNumChange();
                }
                break;
            case EM_GAMEEVENT.StartSpin:
                // Records whether this spin happened inside a free spin run before any sound or
                // label work.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = true;
                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = false;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    // A respin with respins remaining keeps the current sound; only the final or
                    // normal spin restarts the spin sound.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {

                    }
                    else
                    {
                        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
                        {
                            PlaySpinEff();
                        }
                    }
                }
                else
                {
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
                    {
                        PlaySpinEff();
                    }
                }

                m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame = false;

                m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = false;

                // Any unfinished win count-up jumps to its target, and m_ShowAllWinNum starts the
                // timer that clears the label.
                m_winNum = m_NewWinNum;
                if (m_IsWinChange)
                {
                    ShowWinNum();
                    m_IsWinChange = false;
                }
                m_ShowAllWinNum = true;

                
                break;
            case EM_GAMEEVENT.SpinEnd:
                // The stop option ends with the reels, so the spin button is greyed until CanSpin
                // unlocks it.
                if (m_CanStop)
                {
                    Debuger.Log("m_CanStop = false");
                    m_CanStop = false;
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                }

                // Sets the countdown before the spin sound pauses: 8 seconds for most results,
                // none when a jackpot or reveal is pending or a diamond bar is already collected,
                // and 5 seconds when the reward style is noReward.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoWin == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
                        {
                            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
                            {
                                m_DelayPause = true;
                                m_DelayPause3 = true;
                                m_DelayPauseGo = 0;
                                m_DelayPauseAll = 8.0f;
                            }
                        }
                        else
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue || m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal)
                            {

                            }
                            else
                            {
                                m_DelayPause = true;
                                m_DelayPause3 = true;
                                m_DelayPauseGo = 0;
                                m_DelayPauseAll = 8.0f;
                            }
                        }
                    }
                    else
                    {
                        m_DelayPause = true;
                        m_DelayPause3 = true;
                        m_DelayPauseGo = 0;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                        {
                            m_DelayPauseAll = 5.0f;
                        }
                        else
                        {
                            m_DelayPauseAll = 5.0f;
                        }

                    }
                }
                else
                {
                    m_DelayPause = true;
                    m_DelayPause3 = true;
                    m_DelayPauseGo = 0;
                    m_DelayPauseAll = 8.0f;
                }
                break;
            case EM_GAMEEVENT.slotsResultOk:

                // Lack of money ends any auto spin run at once and stops the spin sound; otherwise
                // the spin button turns into a stop button if stopping is allowed.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
                {
                    MoneyNotEnoughInAutoSpin();
                    StopSpinEff();


                }
                else
                {
                    if (m_CanStop)
                    {
                        SpinBox.enabled = true;
                        SpinBox2.enabled = true;
                        SpinBG.spriteName = m_SpinStop;
                    }
                }
                break;
            case EM_GAMEEVENT.CheckPay:
                break;
            case EM_GAMEEVENT.GoldChangeSpec:
                // Restarts the half-second delay, so repeated events push the gold recount back
                // each time.
                m_IfDelayoldNum = true;
                m_IfDelayoldNumGo = 0;
                if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                    {
                        m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        if (m_NewWinNum != m_winNum)
                        {
                            m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                            ShowWinNum();
                        }
                    }
                    else
                    {
                        WinNumChange();
                    }
                }
                
                break;
            case EM_GAMEEVENT.EndFreeSpin:
                // Only an argument of 1 stops the free spin background and spin sounds.
                if ((int)Parameter1 == 1)
                {
                    StopFreeSpinBGEff();
                    StopSpinEff();
                }
                break;
            case EM_GAMEEVENT.LevelUpAddCoinAinm:
                // "0" starts the two-second timer that ends with AddCoinAnimEnd and "1" cancels
                // it; any other value leaves it as it was.
                if ((string)Parameter1 == "0")
                {
                    m_ifAddCoinAnimStart = true;
                }
                else if ((string)Parameter1 == "1")
                {
                    m_ifAddCoinAnimStart = false;
                }
                m_IsNeedAddCoinAnim = true;
                // Cleared before the count-up so later StartGoldChange(0) calls no longer subtract
                // this bonus from the target.
                m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
                StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                // Half the bonus per second finishes the count in two seconds: a 1000 bonus runs
                // at 500 per second.
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                break;

            case EM_GAMEEVENT.RaceEndAddCoinAinm:
                m_IsNeedAddCoinAnim = true;
                m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
                // Both race fields are text parsed as floats and summed; the sum is truncated to
                // an int before it is added.
                float raceReward = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
                StartGoldChange((int)raceReward);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2((int)raceReward);
                m_ifAddCoinAnimStart = true;
                WinNumChange2(raceReward);
                break;

            case EM_GAMEEVENT.OnlyAddCoinAdmin:
                m_IsNeedAddCoinAnim = true;
                StartGoldChange((int)Parameter1);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2((int)Parameter1);
                // Parameter1 is an int amount; a true Parameter2 adds the gold without touching
                // the win label.
                if (!((bool)Parameter2))
                {
                    WinNumChange2((int)Parameter1);
                }

                break;

            // Same as OnlyAddCoinAdmin with a long amount; EndDoubleGame sends this with the
            // doubled value.
            case EM_GAMEEVENT.OnlyAddCoinAdmin2:
                m_IsNeedAddCoinAnim = true;
                StartGoldChange((long)Parameter1);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2((long)Parameter1);
                if (!((bool)Parameter2))
                {
                    WinNumChange2((long)Parameter1);
                }

                break;

            case EM_GAMEEVENT.OnlyAddCoinAdminFloat:
                
                // The popup is played here directly, so m_IsNeedAddCoinAnim is cleared to keep
                // StartGoldChange from playing it again.
                m_IsNeedAddCoinAnim = false;
                if ((int)Parameter2 == 0)
                {
                    AddCoinAnim.F_StartPlay(false);
                }
                else
                {
                    AddCoinAnim.F_StartPlay(true);
                }

                //播放加钱特效
                EffPreAlpha.Reset();
                EffPreAlpha.enabled = true;
                EffPreScale.Reset();
                EffPreScale.enabled = true;

                float addedCoins = (float)Parameter1;
                // Fractional amounts show two decimals: 12.5 gives "+12.50", while 12 gives "+12".
                // The gold added is truncated to 12 in both cases.
                if (addedCoins - (int)addedCoins > 0)
                {
                    MoveGoldNum.text = "+" + addedCoins.ToString("n2");
                }
                else
                {
                    MoveGoldNum.text = "+" + addedCoins.ToString("n0");
                }

                GoleNumFather.SetActive(true);

                StartGoldChange((long)(float)Parameter1);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2((float)Parameter1);
                WinNumChange2((float)Parameter1);

                break;
            case EM_GAMEEVENT.Respin:
                if ((int)Parameter1 == 1)
                {
                    StopSpinEff();
                }
                break;
            case EM_GAMEEVENT.DelayCoinsAdd:
                // Sets both count-ups to one tenth of their totals per second, so each takes about
                // ten seconds: a 5000 gold change runs at 500 per second.
                m_GoldChangeSpeed = m_ChangeGoldNum / 10;

                m_WinChangeSpeed = m_NewWinNum / 10;
                break;

            case EM_GAMEEVENT.DiamondBonus:
                // V_IconColl is counted up as a bonus, and DiamondBonusEnd follows from the Update
                // timer.
                m_IsNeedAddCoinAnim = true;
                m_IfStartDiaBonus = true;
                StartGoldChange(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                WinNumChange2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                break;

            case EM_GAMEEVENT.AddCoin:
                // Sets the win label at once without animation, the same as AddCoins.
                m_winNum = (int)Parameter1;
                m_NewWinNum = m_winNum;
                ShowWinNum();
                break;
            case EM_GAMEEVENT.StopWinSound:

                StopSpinEff();
                break;
            case EM_GAMEEVENT.PlayTableInfo:
                // Enables or disables the spin and bet buttons together, leaving the buy button as
                // it is.
                if ((bool)Parameter1)
                {
                     ChangeBtnStateAfterPlayTable(true);
                }
                else
                {
                    ChangeBtnStateAfterPlayTable(false);
                }
                break;
            case EM_GAMEEVENT.FreeSpinShowSpin:
                // Shows a usable free spin button or a greyed one, without changing any other
                // button.
                if ((bool)Parameter1)
                {
                    SpinBox.enabled = true;
                    SpinBox2.enabled = true;
                    SpinBG.spriteName = m_FreeSpinCanSpin;
                }
                else
                {
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                }
                break;
        }
    }

    /// <summary>
    /// All timers below advance by Time.deltaTime. Their order matters: flags set by the auto spin
    /// and free spin timers are consumed further down in the same frame.
    /// </summary>
    void Update()
    {
        //数字更新
        if (m_IfDelayoldNum)
        {
            // When the GoldChangeSpec delay ends, gold is recounted to the stored points, five
            // times faster during a big win.
            m_IfDelayoldNumGo += Time.deltaTime;
            if (m_IfDelayoldNumGo >= m_IfDelayoldNumTime)
            {
                m_IfDelayoldNum = false;
                m_IfDelayoldNumGo = 0;
                StartGoldChange(0);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_GoldChangeSpeed = m_GoldChangeSpeed * 5;
                }
            }
        }

        if (m_StartNotClickSpin)
        {
            // Every five seconds the hint visibility flips, so the hint blinks with a period of
            // ten seconds.
            m_NotClickSpinGo += Time.deltaTime;
            if (m_NotClickSpinGo >= m_NotClickSpinAll)
            {
                m_NotClickSpinGo = 0;
                m_StartNotClickBool = !m_StartNotClickBool;
                if (m_StartNotClickBool)
                {
                    NotClickSpinObj.SetActive(true);
                }
                else
                {
                    NotClickSpinObj.SetActive(false); 
                }
            }
        }

        #region Delay Stop
        if (m_DelayPause)
        {
            // With the countdown at 8 seconds, once past 6 seconds the volume drops to 0.3; once
            // past 8 it returns to full and the spin sound pauses.
            m_DelayPauseGo += Time.deltaTime;

            if ((m_DelayPauseGo > (m_DelayPauseAll-2)) && m_DelayPause3)
            {
                m_DelayPause3 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, 3);
            }

            if ((m_DelayPauseGo > m_DelayPauseAll))
            {
                m_DelayPauseGo = 0;
                m_DelayPause = false;
                m_DelayPause3 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, 10);
                PauseSpinEff();
            }
        }

        // One-shot: after m_DelayPauseAll2 seconds the scene's background music starts.
        if (m_DelayPause2)
        {
            m_DelayPauseGo2 += Time.deltaTime;

            if ((m_DelayPauseGo2 > m_DelayPauseAll2))
            {
                m_DelayPauseGo2 = 0;
                m_DelayPause2 = false;
                PlayBGMusicWhenEnterGame();
            }
        }
        #endregion Delay Stop

        #region Auto Spin
        if (m_IfAutoSpinGo)
        {
            m_AutoSpinGo += Time.deltaTime;

            // When the wait ends, an active run schedules the next spin, while a stopping run sets
            // the end flag that restores the buttons.
            if ((m_AutoSpinGo > m_AutoSpinTime))
            {
                m_AutoSpinGo = 0;
                m_IfAutoSpinGo = false;
                if (m_IfAutoSpinGoing)
                {
                    m_IfStartNextAutoSpin = true;
                }
                else if (m_IfAutoSpinLastTime)
                {
                    m_IfAutoSpinLastTime = false;
                    m_IfAutoSpinLastTimeEnd = true;
                }
            }
        }

        if (m_IfFreeSpinCool)
        {
            m_FreeSpinCoolGo += Time.deltaTime;

            // Cool-down for free spins that run by themselves; m_ISCanNextFreeSpin is acted on
            // later in this same frame.
            if (m_FreeSpinCoolGo > m_FreeSpinCoolTime)
            {
                m_IfFreeSpinCool = false;
                m_FreeSpinCoolGo = 0;
                m_ISCanNextFreeSpin = true;
            }
        }


        // Restores the full button state one frame after the last auto spin's wait ended.
        if (m_IfAutoSpinLastTimeEnd)
        {
            m_IfAutoSpinLastTimeEnd = false;
            ChangeStopAutoSpinState();
        }

        if (m_IfStartNextAutoSpin)
        {
            m_IfStartNextAutoSpin = false;
            // Checked again so a run stopped in between does not start another spin.
            if (m_IfAutoSpinGoing)
            {
                StartNextAutoSpin();
            }
        }


        if (m_IfStartPressSpin)
        {
            // Holding spin for m_StartPressSpinTime seconds counts as a long press and runs the
            // release logic without waiting for the finger to lift.
            m_StartPressSpinTimeGo += Time.deltaTime;
            if (m_StartPressSpinTimeGo >= m_StartPressSpinTime)
            {
                m_StartPressSpinTimeGo = 0;
                m_IfAutoSpin = true;
                OnClickSpinRelease();
            }
        }
        #endregion Auto Spin

        if (m_IfStartDiaBonus)
        {
            m_StartDiaBonusTimeGo += Time.deltaTime;

            if (m_StartDiaBonusTimeGo > m_StartDiaBonusTime)
            {
                m_StartDiaBonusTimeGo = 0;
                m_IfStartDiaBonus = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonusEnd, null, null);
            }

        }

        #region New Hand Controll
        if (m_noviceTipsStart)
        {
            // Tutorial spins request their result only after the tips delay has elapsed.
            m_noviceTipsTime -= Time.deltaTime;


            if (m_noviceTipsTime < 0)
            {
                m_noviceTipsStart = false;
                m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
            }
        }
        #endregion End

        if (m_onSpinOK)
        {
            // The timer advances only in tutorial mode; outside it the flag stays set without
            // effect.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
            {
                m_onSpinOKTimeGo += Time.deltaTime;

                if (m_onSpinOKTimeGo > m_onSpinOKTime)
                {
                    m_onSpinOK = false;
                    m_onSpinOKTimeGo = 0;
                    NoviceTipScr.OnSpinOK();
                }
            }
        }

        if (m_ifSpining)
        {
            // One second after a normal spin starts, the result is requested with
            // F_RandFromServer.
            m_spiningTimeGo += Time.deltaTime;

            if (m_spiningTimeGo > m_spiningTime)
            {
                m_ifSpining = false;
                m_spiningTimeGo = 0;
                m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
            }

        }

        //平滑处理金币变化
        if (m_StartChange)
        {
            // From 1000 to 1600 at 300 per second, the label reads 1300 after one second and stops
            // at 1600 after two; when decreasing, the speed is negative.
            m_ChangeingGold += Time.deltaTime * m_GoldChangeSpeed;

            m_GoldNum = (long)m_ChangeingGold;

            // Overshoot in either direction is clamped to the target, which also ends the
            // animation.
            if (m_NewGoldAddNum)
            {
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

        //输赢倍数变化
        if (m_IsWinChange)
        {
            // Counts from 0 toward m_NewWinNum; the label shows whole units, and nothing while the
            // value is still zero.
            m_ChangeWinNum += Time.deltaTime * m_WinChangeSpeed;

            if (m_ChangeWinNum >= m_NewWinNum)
            {
                m_ChangeWinNum = m_NewWinNum;
                m_IsWinChange = false;
            }
            if (m_ChangeWinNum > 0)
            {
                m_winNum = (long)m_ChangeWinNum;
                WinNum.text = "$" + m_winNum.ToString("n0");
            }
            else
            {
                WinNum.text = string.Empty;
            }
        }

        // Starts the free spin queued by the cool-down timer above.
        if (m_ISCanNextFreeSpin)
        {
            m_ISCanNextFreeSpin = false;
            StartFreeSpin();
        }

        //显示当前获奖倍数
        if (m_ShowAllWinNum)
        {
            // One second after a spin starts, the win label clears and gold is recounted to the
            // stored points.
            m_WinTimeCount += Time.deltaTime;
            if (m_WinTimeCount >= m_WinStayCount)
            {
                m_WinTimeCount = 0;
                m_ShowAllWinNum = false;
                m_winNum = 0;
                ShowWinNum();
                StartGoldChange(0);
            }
        }

        if (m_ifAddCoinAnimStart)
        {
            // Two seconds after a level-up or race reward starts counting, AddCoinAnimEnd is sent.
            m_addCoinAnimCount += Time.deltaTime;
            if (m_addCoinAnimCount >= m_addCoinAnim)
            {
                m_addCoinAnimCount = 0;
                m_ifAddCoinAnimStart = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoinAnimEnd, null, null);
            }
        }
    }


    void AlphaEnd()
    {
        // Hides the "+N" popup shown by the coin-add effect.
        GoleNumFather.SetActive(false);
    }

    void ShowGoldChange()
    {
        // Negative balances are shown as "$0"; positive ones use the "n0" format with group
        // separators.
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }
    }

    /// <summary>
    /// Bonus 0 retargets gold to the stored points minus bonuses still to be animated. A nonzero
    /// bonus adds on top of the displayed gold: with 5000 shown and no animation, a 1000 bonus
    /// targets 6000 with a change of 1000. A change of zero leaves every flag as it was.
    /// </summary>
    void StartGoldChange(long Bonus = 0)
    {
        if (Bonus == 0)
        {
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;//当前金币数
            // These bonuses are already in V_GetNowPoint; subtracting them keeps the gold for
            // their own events to count up.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue)
            {
                m_newGoldNum -= m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus;
            }
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus)
            {
                float sumTemp = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
                m_newGoldNum -= (int)sumTemp;
            }
            // The pending spin bonus taken off the target is the entry at [1][0] of v_SpinBonus.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
            {
                float sumTemp = 0;
                sumTemp = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0];
                m_newGoldNum -= sumTemp;
            }
            m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
        }
        else
        {
            // A running animation is snapped to its target first, so the new bonus stacks on the
            // full previous amount.
            if (m_StartChange)
            {
                m_GoldNum = m_newGoldNum;
            }
            m_newGoldNum = Bonus + m_GoldNum;
            m_ChangeGoldNum = Bonus;
        }

        // Gains always animate upward and can play the popup; losses jump at once when idle, or
        // animate down from the current value while an animation is running.
        if (m_ChangeGoldNum != 0)
        {
            if (m_ChangeGoldNum > 0)
            {
                m_NewGoldAddNum = true;
                m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
                m_ChangeingGold = m_GoldNum;
                m_StartChange = true;
                //播放加钱特效
                if (m_IsNeedAddCoinAnim)
                {
                    m_IsNeedAddCoinAnim = false;
                    AddCoinAnim.F_StartPlay(true);

                    EffPreAlpha.Reset();
                    EffPreAlpha.enabled = true;
                    EffPreScale.Reset();
                    EffPreScale.enabled = true;

                    // The popup shows two decimals only for a fractional gain.
                    if (m_ChangeGoldNum - (int)m_ChangeGoldNum > 0)
                    {
                        MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n2");
                    }
                    else
                    {
                        MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
                    }

                    GoleNumFather.SetActive(true);
                }
            }
            else
            {
                m_NewGoldAddNum = false;
                m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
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
    /// Duration depends on the last win compared with the play cost: with cost 100, a win of 500 or
    /// more uses MidWinTime, above 100 and below 500 uses SmallWinTime, and anything else uses
    /// TinyWinTime. Speed is the absolute change divided by that time, so 300 over 3 seconds gives
    /// 100 per second.
    /// </summary>
    double ChangeGoldSpeedByValue(double ChangeNum)
    {
        float tempTime = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 > m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
        }
        else
        {
            tempTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
        }

        return ChangeNum / tempTime;
    }

    /// <summary>
    /// Same tiers as ChangeGoldSpeedByValue, except a win exactly equal to the play cost falls in
    /// the small tier, not the tiny one.
    /// </summary>
    float ChangeGoldSpeedByValueFloat(float ChangeNum)
    {
        float tempResult = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            tempResult = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 > m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            tempResult = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
        }
        else
        {
            tempResult = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
        }

        return tempResult;
    }

    /// <summary>
    /// Gives a fixed two-second duration whatever the amount: 800 gives 400 per second.
    /// </summary>
    float ChangeGoldSpeedByValueFloat2(float ChangeNum)
    {
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        return ChangeNum / 2;
    }

    //第一次载入游戏用的
    void ShowAllInfo()
    {
        // Reads the stored points directly, so any gold animation target is left unchanged.
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;

        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }

        // Whole costs show with "n0" and fractional ones with "n2": 50 shows "50" and 2.5 shows
        // "2.50".
        float costFraction = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        if (costFraction > 0)
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }

        float multFraction = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (multFraction > 0)
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }
        ShowWinNum();
    }

    //与服务器2选1的时候用的
    void ShowAllInfo2()
    {
        // Shows the stored points minus 999, and sets the animation target to the same value so no
        // count-up starts.
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - 999;
        m_newGoldNum = m_GoldNum;
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }

        float costFraction = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        if (costFraction > 0)
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }

        float multFraction = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (multFraction > 0)
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }
        ShowWinNum();
    }


    #region MenuFunctions
    void OnClickBuy()
    {
        // The info notice is destroyed on first use of the buy, bet or spin buttons, so it can
        // appear at most once per scene.
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
    }

    void OnClickMinus()
    {
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        // The tutorial step is reported even if a spin is rolling; the bet itself only changes
        // while no spin is in progress.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnMinusOK();
        }
        if (!m_isSpinRoll)
        {
            // The sound is chosen before F_SetSlotsMult, so PlayChangeBet compares the bet from
            // before the change.
            PlayChangeBet(false);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(false);
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_minus_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
        CheckMaxBetBG();
    }

    void OnClickAdd()
    {
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnAddOK();
        }
        if (!m_isSpinRoll)
        {
            PlayChangeBet(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(true);
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_add_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
        CheckMaxBetBG();
    }

    void OnClickMaxBet()
    {
        // Max bet changes only while idle; the title is rechecked either way.
        if (!m_isSpinRoll)
        {
            PlayChangeBet(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetMaxBet();
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_Max_bet", "CLICK", "UI", 1);
        CheckMaxBetTitle();
    }

    void CheckMaxBetBG()
    {
    }

    void OnClickFast()
    {
        // Each click flips fast mode and sends FastMode with 1 for on and 0 for off.
        m_ClickFast = !m_ClickFast;
        if (m_ClickFast)
        {
            FastClick.enabled = true;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, 1, null);
        }
        else
        {
            FastClick.enabled = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, 0, null);
        }

        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_fast", "CLICK", "UI", 1);
    }



    void CheckMaxBetTitle()
    {
        // Compares the bet label text with V_MaxBet formatted as "n0", so the max-bet title
        // follows whatever the label currently shows.
        if (Bet.text == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"))
        {
            BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60060);
            MaxClick.enabled = true;
        }
        else
        {
            BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60059);
            MaxClick.enabled = false;
        }
    }

    void OnClickSpin()
    {
        // The first spin press ends the blinking spin hint for good.
        if (m_StartNotClickSpin)
        {
            m_StartNotClickSpin = false;
            NotClickSpinObj.SetActive(false);
        }
        if (InfoNotice && InfoNotice.activeSelf)
        {
            Destroy(InfoNotice.gameObject);
        }

        // Pressing only starts the hold timer; the spin itself happens on release or when the
        // long-press time is reached.
        m_IfStartPressSpin = true;
    }

    void OnClickedSpinRelease()
    {
        // After a long press has already been handled by Update, the press flag is cleared, so
        // this release does nothing.
        if (!m_IfAutoSpin)
        {
            m_StartPressSpinTimeGo = 0;
            OnClickSpinRelease();
        }
    }

    void StopAutoSpinOutSide()
    {
        if (m_IfAutoSpinGoing)
        {
            StopAutoSpin();
        }
    }

    /// <summary>
    /// Runs only once per press, as m_IfStartPressSpin is cleared at the end. V_RespinNum above -1
    /// counts as respin mode, so zero is included.
    /// </summary>
    void OnClickSpinRelease()
    {
        if (m_IfStartPressSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
            {
                // Free spin mode: the button stops the rolling spin if allowed; with the auto-stop
                // sprite it ends the auto run; otherwise it forwards FreeSpinClickSpin.
                if (m_CanStop)
                {
                    m_CanStop = false;
                    SpinBox.enabled = false;
                    SpinBox2.enabled = false;
                    SpinBG.spriteName = m_NotSpin;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
                }
                else
                {
                    if (SpinBG.spriteName == m_CanAutoSpin)
                    {
                        if (m_IfAutoSpinGoing)
                        {
                            m_IfAutoSpinGoing = false;
                            m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
                            AutoLastTime();
                        }
                    }
                    else
                    {
                        if (m_IfFreeSpinClickSpin)
                        {
                            m_IfFreeSpinClickSpin = false;
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward ||
                                m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                            {
                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                            }

                        }

                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                        }

                    }
                }
            }
            else
            {
                // Normal mode: the button stops an auto run; otherwise a long press opens the auto
                // spin panel (in tutorial mode it spins once instead), and a short press stops a
                // stoppable spin or starts a new one.
                if (m_IfAutoSpinGoing)
                {
                    StopAutoSpin();
                }
                else
                {
                    if (m_IfAutoSpin)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            ShortPressSpin();
                            HideAutoSpin();
                        }
                        else
                        {
                            AutoSpinPlane.SetActive(true);
                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                            {
                                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AutoSpinAudioEff, false);
                            }
                            // While the auto spin panel is open, buy, double game and pay table
                            // are locked, but the bet and spin buttons are not.
                            ChangeBtnWithoutSpin(false);
                        }
                    }
                    else
                    {
                        if (m_CanStop)
                        {
                            m_CanStop = false;
                            SpinBox.enabled = false;
                            SpinBox2.enabled = false;
                            SpinBG.spriteName = m_NotSpin;
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
                        }
                        else
                        {
                            ShortPressSpin();
                            HideAutoSpin();
                        }
                    }
                }
            }
            m_IfStartPressSpin = false;
            m_IfAutoSpin = false;
        }
    }

    void OnClickSpinRelease2()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
        {

        }
        else
        {
            if (m_IfAutoSpinGoing || m_IfAutoSpin || m_CanStop)
            {

            }
            else
            {
                ShortPressSpin();
                HideAutoSpin();
            }
        }
    }

    void MoneyNotEnoughInAutoSpin()
    {
       
        // Money ran out: the run ends at once with no last-spin wait, and the buttons are restored
        // immediately.
        m_IfAutoSpinGoing = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = false;
        m_IfAutoSpinLastTimeEnd = false;
        ChangeStopAutoSpinState();
    }

    void StopAutoSpin()
    {
        // The spin in progress still finishes as the last one; the spin button is greyed until
        // CanSpin ends the run.
        m_IfAutoSpinGoing = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = true;
        AutoLastTime();
    }

    void ShortPressSpin()
    {

        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }
        // Ignored while a spin is already rolling.
        if (!m_isSpinRoll)
        {
            Debuger.Log("EM_GAMEEVENT.CanSpinSpin");
            // The stop option is given only to manual spins outside tutorial mode.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
                {
                    m_CanStop = false;
                }
                else
                {
                    m_CanStop = true;
                }
            }
            else
            {
                m_CanStop = false;
            }

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
            {
                NoviceTipScr.OnSpin();
                m_ifNoviceTips = true;
                m_noviceTipsStart = true;
            }

            m_isSpinRoll = true;

            if (!m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
            {
                ChangeBtnState();
            }
            // Any running gold animation jumps to its target before the cost is taken.
            m_NewGoldAddNum = false;
            m_GoldNum = m_newGoldNum;
            m_StartChange = false;
            ShowGoldChange();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                // Outside tutorial mode the play cost is deducted from the stored points before
                // the spin starts.
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-(long)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);

            }

            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                m_ifSpining = true;
            }

            // Checked after the deduction: with cost 100, 150 points left is enough, 80 is not.
            // The flag then tells StartSpin and DelaySpin whether to play the spin sound.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
            }



            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);




            // Sent only once, on the first spin made during the new tutorial.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
            }

            // The return-home prompt is hidden, and its count restarts, on the spin after it was
            // shown.
            if (m_SpinTimes >= 3)
            {
                m_SpinTimes = 0;
                BackHomenObj.SetActive(false);
            }
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
            {
                m_SpinTimes++;
            }

            StartSpin();

            if (PlayLine.text != "WIN")
            {
                PlayLine.text = "WIN";
            }

            SlotPropPanel.StartSpin();
            // A new spin cancels any pending sound pause and resets the countdown to 8 seconds.
            m_DelayPause = false;
            m_DelayPause3 = false;
            m_DelayPauseGo = 0;
            m_DelayPauseAll = 8.0f;
        }


    }

    void StartSpin()
    {
        // Only the panel that matches V_SlotPanel spins; the win-line and reward managers are told
        // about every spin.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FiveToThree)
        {
            Slots_5_3Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            Slots_5_4Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
        {
            Slots_3_4_5Pre.StartSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            Slots_3_3_3Pre.StartSpin();
        }
        SlotsWinLineMgr.StartSpin();
        SlotsRewardMgr.StartSpin();

        // Restores full volume on every source that exists, undoing the lowered level from the
        // delay timer.
        if (m_SpinSource != null)
        {
            m_SpinSource.volume = 1;
        }
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.volume = 1;
        }
        if (m_BGSoundSource != null)
        {
            m_BGSoundSource.volume = 1;
        }
        if (m_BGFreeSource != null)
        {
            m_BGFreeSource.volume = 1;
        }
    }

    /// <summary>
    /// Free spins skip the rolling check and the cost deduction; otherwise they follow
    /// ShortPressSpin's steps.
    /// </summary>
    void StartFreeSpin()
    {
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }
        // A stored free spin click is dropped because this spin has already started.
        if (m_IfFreeSpinClickSpin)
        {
            m_IfFreeSpinClickSpin = false;
        }

        Debuger.Log("EM_GAMEEVENT.CanSpinFree");
        // Every free spin outside tutorial mode is stoppable.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
        {
            m_CanStop = true;
        }
        else
        {
            m_CanStop = false;
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnSpin();
            m_ifNoviceTips = true;
            m_noviceTipsStart = true;
        }

        m_NewGoldAddNum = false;
        m_StartChange = false;
        m_GoldNum = m_newGoldNum;
        ShowGoldChange();

        Debuger.Log("StartSpin");

        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);


        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
        }


        if (m_SpinTimes >= 3)
        {
            m_SpinTimes = 0;
            BackHomenObj.SetActive(false);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
        {
            m_SpinTimes++;
        }

        if (m_StartNotClickSpin)
        {
            m_StartNotClickSpin = false;
            NotClickSpinObj.SetActive(false);
        }

        StartSpin();
        m_DelayPause = false;
        m_DelayPause3 = false;
        m_DelayPauseGo = 0;
        m_DelayPauseAll = 8.0f;

        if (PlayLine.text != "WIN")
        {
            PlayLine.text = "WIN";
        }

        SlotPropPanel.StartSpin();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
        {
            m_ifSpining = true;
        }
    }
    #endregion

    void HideAutoSpin()
    {
        AutoSpinPlane.SetActive(false);
    }

    #region Change Buttons
    /// <summary>
    /// One flag drives every button: disabled while a spin rolls, enabled otherwise, with the wait
    /// animation doing the opposite.
    /// </summary>
    void ChangeBtnState()
    {
        if (m_isSpinRoll)
        {
            WaitSpinAnim.F_StopPlay();
        }
        else
        {
            WaitSpinAnim.F_StartPlay();
        }

        bool tempState = (!m_isSpinRoll);
        SpinBox.enabled = tempState;
        SpinBox2.enabled = tempState;
        MaxBetBox.enabled = tempState;
        AddBox.enabled = tempState;
        MinBox.enabled = tempState;
        BuyBox.enabled = tempState;

        SetDoubleGameBtn(tempState);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(tempState);
        }


        PlayTableBox.enabled = tempState;

        if (tempState)
        {
            SpinBG.spriteName = m_CanSpin;
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;
            BuyBG.spriteName = m_CanBuy;
            PlayTableBG.spriteName = m_CanPlayTable;

        }
        else
        {
            SpinBG.spriteName = m_NotSpin;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
            BuyBG.spriteName = m_NotBuy;
            PlayTableBG.spriteName = m_NotPlayTable;
        }

        // Must come after the generic settings, which would otherwise re-enable the bet buttons
        // for these missions.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }


    /// <summary>
    /// Like ChangeBtnState, but driven by the caller's flag, leaving the buy button and double game
    /// button untouched.
    /// </summary>
    public void ChangeBtnStateAfterPlayTable(bool CanUseState)
    {
        if (CanUseState)
        {
            WaitSpinAnim.F_StartPlay();
        }
        else
        {
            WaitSpinAnim.F_StopPlay();
        }

        SpinBox.enabled = CanUseState;
        SpinBox2.enabled = CanUseState;
        MaxBetBox.enabled = CanUseState;
        AddBox.enabled = CanUseState;
        MinBox.enabled = CanUseState;
        PlayTableBox.enabled = CanUseState;

        if (CanUseState)
        {
            SpinBG.spriteName = m_CanSpin;
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;
            PlayTableBG.spriteName = m_CanPlayTable;

        }
        else
        {
            SpinBG.spriteName = m_NotSpin;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
            PlayTableBG.spriteName = m_NotPlayTable;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Handles only the buttons not tied to spinning: buy, double game and pay table.
    /// </summary>
    public void ChangeBtnWithoutSpin(bool CanUseState)
    {
        BuyBox.enabled = CanUseState;

        SetDoubleGameBtn(CanUseState);

        PlayTableBox.enabled = CanUseState;

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(CanUseState);
        }


        if (CanUseState)
        {
            BuyBG.spriteName = m_CanBuy;
            PlayTableBG.spriteName = m_CanPlayTable;
        }
        else
        {
            BuyBG.spriteName = m_NotBuy;
            PlayTableBG.spriteName = m_NotPlayTable;
        }
    }

    #endregion

    #region Menu Win Num
    /// <summary>
    /// Counts the win label up from 0 to the last win, with a duration set by the win tier. Nothing
    /// happens for zero, or when the value is already shown.
    /// </summary>
    void WinNumChange()
    {
        m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat((int)m_NewWinNum);
            m_IsWinChange = true;

            // A win that used the double-coin prop plays its sound and clones the effect under
            // PropDoubleFather at zero offset and unit scale.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_UseDoubleCoinResult > 0)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudioEff, false);
                }

                GameObject doubleEff = (GameObject)Instantiate(PropDoubleEff);
                doubleEff.transform.parent = PropDoubleFather.transform;
                doubleEff.transform.localPosition = Vector3.zero;
                doubleEff.transform.localScale = new Vector3(1, 1, 1);
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Multiply > 1)
            {
                Eff.SetActive(false);
                Eff.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same count-up with a fixed two-second duration, used for bonuses sent by events; the value
    /// is truncated to whole units for the speed.
    /// </summary>
    void WinNumChange2(float NewWinNum)
    {
        m_NewWinNum = NewWinNum;
        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat2((int)m_NewWinNum);
            m_IsWinChange = true;
        }
    }

    void ShowWinNum()
    {
        // Only positive values are shown; zero or less leaves the label empty.
        if (m_winNum > 0)
        {
            WinNum.text = "$" + m_winNum.ToString("n0");
        }
        else
        {
            WinNum.text = string.Empty;
        }
    }
    void OnChangeEnd()
    {
        // Ends the win count-up where it currently stands, without snapping to the target.
        m_IsWinChange = false;
    }

    #endregion





    #region Spin Eff

    void InitScenceSpinEff()
    {
        // Button clips come from fixed resource paths; the spin and free spin clips come from the
        // current mission's resource pack.
        m_PlusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickPlus");

        m_MinusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickMinus");

        string tempPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempPackName, "Spin");

        m_FreeSpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempPackName, "FreeSpin");

        string tempMusicName = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound;

        // Background clips load only when the DB gives a name, so they can stay null for missions
        // without them.
        if (tempMusicName != string.Empty)
        {
            m_BGSoundAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempPackName, tempMusicName);
        }
        tempMusicName = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound;
        if (tempMusicName != string.Empty)
        {
            m_BGFreeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempPackName, tempMusicName);
        }

    }

    void PlayBGMusicWhenEnterGame()
    {
        // Skipped when the turntable free spin is active.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin)
            return;

        // V_Effect at 0 silences every sound this class plays.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // During free spins outside tutorial mode the normal background stops and the free
            // spin background loops; otherwise the normal background loops if it has a name.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                    {

                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                        {
                            if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                            {
                                if (m_BGSoundSource != null)
                                {
                                    m_BGSoundSource.Stop();
                                }
                            }
                        }

                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                        {
                            m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                        }
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                        {
                            m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                        }
                    }
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                    {
                        m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Picks between the free spin and normal loops. F_IsPlayingSoundEff keeps a clip that is
    /// already playing from restarting, and existing sources are reused through Play.
    /// </summary>
    void PlaySpinEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                    {
                        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                        {
                            if (m_BGSoundSource != null)
                            {
                                m_BGSoundSource.Stop();
                            }
                        }
                    }
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                    {
                        m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                    }
                    // With a combined background-and-spin music name set, a spin loop also plays
                    // over the background.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                    {
                        if (m_FreeSpinAudio)
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                            {
                                StopSpinEff();
                                if (m_FreeSpinSource == null)
                                {
                                    m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                                }
                                else
                                {
                                    m_FreeSpinSource.Play();
                                }
                            }
                        }
                        else
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                            {
                                StopFreeSpinBGEff();
                                if (m_SpinSource == null)
                                {
                                    m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                                }
                                else
                                {
                                    m_SpinSource.Play();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without a free spin background, the free spin loop is used if the pack has
                    // one, else the normal spin loop.
                    if (m_FreeSpinAudio)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                        {
                            StopSpinEff();
                            if (m_FreeSpinSource == null)
                            {
                                m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                            }
                            else
                            {
                                m_FreeSpinSource.Play();
                            }
                        }
                    }
                    else
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                        {
                            StopFreeSpinBGEff();
                            if (m_SpinSource == null)
                            {
                                m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                            }
                            else
                            {
                                m_SpinSource.Play();
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal spins keep the background looping and add the spin loop only when the
                // combined music name is set; without a background name, the spin loop plays
                // alone.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                    {
                        m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                        {
                            StopFreeSpinBGEff();
                            if (m_SpinSource == null)
                            {
                                m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                            }
                            else
                            {
                                m_SpinSource.Play();
                            }
                        }
                    }
                }
                else
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                    {
                        StopFreeSpinBGEff();
                        if (m_SpinSource == null)
                        {
                            m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                        }
                        else
                        {
                            m_SpinSource.Play();
                        }
                    }

                }

            }

        }

    }

    /// <summary>
    /// Stops both spin loops; the background tracks keep playing.
    /// </summary>
    void StopSpinEff()
    {
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.Stop();
        }
        if (m_SpinSource != null)
        {
            m_SpinSource.Stop();
        }
    }

    /// <summary>
    /// Pauses only the loops whose clips are still playing, with the sources left in place.
    /// </summary>
    void PauseSpinEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
        {
            if (m_FreeSpinSource != null)
            {
                m_FreeSpinSource.Pause();
            }
        }
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
        {
            if (m_SpinSource != null)
            {
                m_SpinSource.Pause();
            }
        }
    }

    /// <summary>
    /// At the bet limit, the opposite button's sound plays: pressing add at max bet plays the minus
    /// clip, and pressing minus at min bet plays the plus clip.
    /// </summary>
    void PlayChangeBet(bool isAddBet)
    {
        float tempUseBet = m_ControlMgr.m_DBMgr.m_LvDB.V_UseBet;
        if (isAddBet)
        {
            if (tempUseBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
        }
        else
        {
            if (tempUseBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
        }
    }

    void StopFreeSpinBGEff()
    {
        // The free spin background stops only once no free spins remain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
            {
                if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                {
                    m_BGFreeSource.Stop();

                }
            }
        }


    }
    #endregion

    #region OneClickMaxBet
    /// <summary>
    /// The press and release handlers only toggle each amount's highlight sprite; the click starts
    /// the run.
    /// </summary>
    void OnPress100()
    {
        Auto100Pic.enabled = true;
    }

    void OnRelease100()
    {
        Auto100Pic.enabled = false;
    }

    void OnClick100()
    {
        StartAutoSpin(100);
    }

    void OnClickDouble()
    {
        // Finishes the win and gold animations at once, so both labels show final values before
        // the double game opens.
        m_winNum = m_NewWinNum;
        if (m_IsWinChange)
        {
            m_IsWinChange = false;
        }
        ShowWinNum();

        m_NewGoldAddNum = false;
        m_StartChange = false;

        m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        ShowGoldChange();

        // The stake is the last win truncated to a whole number; the alert calls EndDoubleGame on
        // this object when it closes.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = (long)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        BtnDouble.SetActive(false);

        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleGame, string.Empty, gameObject, "EndDoubleGame", true);
    }

    void EndDoubleGame()
    {
        // A forgo result leaves everything unchanged.
        if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal != EM_AlertRetVal.forgo)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue > 0)
            {
                // On a win the display drops back by the original win and the points change by the
                // difference. With 10,000 points including a 500 win and 1000 doubled, the display
                // shows 9,500, the points become 10,500, and OnlyAddCoinAdmin2 counts up the full
                // 1000.
                m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                ShowGoldChange();
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue - (long)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue, false);

            }
            else
            {
                // On a loss the win label clears and the original win is taken back out of both
                // the display and the stored points.
                m_winNum = 0;
                ShowWinNum();
                m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                ShowGoldChange();
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-(long)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
            }
        }

    }
    #endregion

    #region 50 Click
    void OnPress50()
    {
        Auto50Pic.enabled = true;
    }

    void OnRelease50()
    {
        Auto50Pic.enabled = false;
    }

    void OnClick50()
    {
        StartAutoSpin(50);
    }
    #endregion

    #region 500 Click
    void OnPress500()
    {
        Auto500Pic.enabled = true;
    }

    void OnRelease500()
    {
        Auto500Pic.enabled = false;
    }

    void OnClick500()
    {
        StartAutoSpin(500);
    }
    #endregion

    #region 10 Click
    void OnPress10()
    {
        Auto10Pic.enabled = true;
    }

    void OnRelease10()
    {
        Auto10Pic.enabled = false;
    }

    void OnClick10()
    {
        StartAutoSpin(10);
    }
    #endregion

    #region 5
    void OnPress5()
    {
        Auto5Pic.enabled = true;
    }

    void OnRelease5()
    {
        Auto5Pic.enabled = false;
    }

    void OnClick5()
    {
        StartAutoSpin(5);
    }
    #endregion

    //AutoSpin函数
    #region Auto Spin
    void StartAutoSpin(int SpinNum)
    {

        // The label shows the full count before one is taken for the first spin: with 10, it shows
        // "10" and 9 remain.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = SpinNum;
        HideAutoSpin();
        ChangeStartAutoSpinState();
        m_IfAutoSpinGoing = true;
        ShowAutoLab();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        ShortPressSpin();
    }

    void ShowAutoLab()
    {
        // Displays the count left in m_slotsDB.V_AutoSpinNum.
        AutoSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum.ToString();
    }


    /// <summary>
    /// Locks everything except spin, which gets the auto-stop sprite so a press can end the run.
    /// </summary>
    void ChangeStartAutoSpinState()
    {
        ShowAutoLab();
        AutoSpinNum.enabled = true;
        WaitSpinAnim.F_StopPlay();
        MaxBetBox.enabled = false;
        AddBox.enabled = false;
        MinBox.enabled = false;
        BuyBox.enabled = false;


        SetDoubleGameBtn(false);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(false);
        }

        PlayTableBox.enabled = false;

        SpinBG.spriteName = m_CanAutoSpin;
        MaxBetBG.spriteName = m_NotMaxBet;
        AddBG.spriteName = m_NotAdd;
        MinBG.spriteName = m_NotMin;
        BuyBG.spriteName = m_NotBuy;
        PlayTableBG.spriteName = m_NotPlayTable;
    }

    /// <summary>
    /// Greyed and unclickable until the last spin's CanSpin finishes the run.
    /// </summary>
    void AutoLastTime()
    {
        SpinBox.enabled = false;
        SpinBox2.enabled = false;
        SpinBG.spriteName = m_NotAutoSpin;
    }

    /// <summary>
    /// Resets the counter and unlocks every button; the mission-based bet lock is reapplied last.
    /// </summary>
    void ChangeStopAutoSpinState()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        AutoSpinNum.enabled = false;
        WaitSpinAnim.F_StartPlay();

        SpinBox.enabled = true;
        SpinBox2.enabled = true;
        MaxBetBox.enabled = true;
        AddBox.enabled = true;
        MinBox.enabled = true;
        BuyBox.enabled = true;
        SetDoubleGameBtn(true);

        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }


        PlayTableBox.enabled = true;

        SlotPropPanel.InitBox();

        SpinBG.spriteName = m_CanSpin;
        MaxBetBG.spriteName = m_CanMaxBet;
        AddBG.spriteName = m_CanAdd;
        MinBG.spriteName = m_CanMin;
        BuyBG.spriteName = m_CanBuy;
        PlayTableBG.spriteName = m_CanPlayTable;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            MaxBetBG.spriteName = m_NotMaxBet;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    /// <summary>
    /// Shows the count, then takes one. With 5 requested: the first spin leaves 4, later calls go
    /// 4→3, 3→2, 2→1 and 1→0. At zero StopAutoSpin runs before spinning, so that fifth spin is the
    /// last.
    /// </summary>
    void StartNextAutoSpin()
    {
        ShowAutoLab();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum == 0)
        {
            StopAutoSpin();
        }
        ShortPressSpin();

    }
    #endregion Auto Spin
    #endregion Private Functions

}
