/*
 * Holds the current level's slot-machine state: bet, cost, win records, feature flags and the icon
 * grid. F_InitSlots is the entry point. It clears the previous level's flags, adopts the mission
 * and picks the bet. It then rebuilds the 20-cell grid, sizes the reels from the panel type and
 * randomly fills every cell that is still empty. Only zero cells are filled, so SortWinSlotsLine
 * can write winning lines into the cleared grid first and the random fill works around them. The
 * free-spin setters write counts back into the mission, and OutTheSlotsIconData logs part of the
 * grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
/// <summary>
/// 当前关卡中的信息
/// </summary>
public partial class SlotsMachineDB : DataBase
{
    private MissionDB.MissionInfo m_NowMission;//当前关卡配置信息
    /// <summary>
    /// Chosen by CountUseBet when a level opens; costNeedUseInfo multiplies it by m_lineNum to get
    /// m_cost.
    /// </summary>
    private float m_selMult;//当前下注倍数
    /// <summary>
    /// F_InitSlots sets it and m_ruleNum to the mission's OpenRule, so every line the mission opens
    /// is bet on entry.
    /// </summary>
    private int m_lineNum = 0;//当前下注线数
    private int m_ruleNum = 0;//当前关卡中有几种中奖线
    private List<int> m_winLine = new List<int>();//中奖线编号
    private List<int> m_winPoint = new List<int>();//中奖图标，对应位置
    private List<int> m_winNum = new List<int>();//中奖线上，图标个数
    private List<string> m_winLineList = new List<string>();//中间开奖结果
    private List<string> m_winLineBonus = new List<string>();
    private List<int> m_speLine = new List<int>();
    private List<int> m_spePoint = new List<int>();//图标位置
    private int m_ChangeWildIcon2 = 0;
    private int m_BigRankWildIcon;
    /// <summary>
    /// Recomputed by costNeedUseInfo as lines times multiplier.
    /// </summary>
    private float m_cost = 0;//当前花费
    private float m_lastWin = 0;//本次赢得
    private int m_FreeEndAllNum = 0;//FreeSpin结束的总次数
    private float m_FreeEndWin = 0;//FreeSpin结束赢得总金额
    private int m_FreeNewNum = 0;//FreeSpin过程中，如果中奖了，记录下新增了几次
    private bool m_InFreeSpin = false;//是否在freespin过程中
    private bool m_SpinInFreeSpin = false;//是否在freespinSpin过程中
    private List<string> m_spePos = new List<string>();//scattar出现的位置，在ToDB.cs中的方法中使用
    /// <summary>
    /// InitSlotsLine sizes this to exactly 20 cells. stuffSlotsIcon2 maps cell i to reel i /
    /// m_IconInRowCount and slot i % m_IconInRowCount, while SortWinSlotsLine writes cells named by
    /// a rule string.
    /// </summary>
    private List<int> m_slotsIcon = new List<int>();//slots机器种的所有icon，0代表还没有填充图标
    private EM_RewardStyle m_SlotsResult;//结果类型
    private bool m_Speconce = false;//是否还存在，scattar没有触发的展现
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Filled from the mission's comma-separated icon field. RandSlotsIcon2 copies it as the
    /// candidate pool, so an icon listed twice is drawn twice as often.
    /// </summary>
    private List<int> m_iconStyle = new List<int>();//长图标，中图标，小图标
    private bool m_IsNewFreeSpin = false;//是否是新的FreeSpin启动
    private bool m_IsNewFreeSpin2 = false;//是否是新的FreeSpin启动,配置显示用
    private bool m_IsSellectFreeSpin = false;//是否是可选择的FreeSpin
    private bool m_IsStartFreeSpin = false;//是否进行FreeSpin的表演
    private bool m_IsEndFreeSpin = false;//是否需要进行结束的FreeSpin表演
    private bool m_IsEndFreeSpin2 = false;//为D2上显示特殊效果使用
    private bool m_IsStartMiniGame = false;//是否进行MiniGame
    private bool m_IsMaxNumIconShow = false;//是否在closeup2情况下，显示最多的图标
    private List<int> m_BigIconStartIndex = new List<int>();//大图标出现位置
    private List<int> m_BigIconInRow = new List<int>();//大图标之前几个图标
    private bool m_IsMoneyNotCanSpin = false;//用户钱不够，非扣费SPIN过程钱不够
    private List<int> m_ChangeWildIndex = new List<int>();//图标发生变化
    private List<int> m_ChangeWildIndex2 = new List<int>();//图标发生变化
    private List<int> m_ChangeWildRow = new List<int>();//图标发生变化
    private bool m_IsChangeWild = false;//是否是改变图标的ReelSpins
    private bool m_IsChangeWild2 = false;//是否是改变图标的ReelSpins
    private bool m_IsBigRankWild = false;
    private List<int> m_BigRankWildIndex = new List<int>();
    private int m_IconColl = 0;//收集图标动作
    private int m_IconNowNum = 0;//当前收集图标的数目
    private int m_IconFullNumOld = 0;//收集满时，图标的数目
    private int m_IconFullNum = 0;//收集满时，图标的数目
    private float m_IconBonus = 0;//收集满时，Bonus的金额
    private bool m_IfGetDiamond = false;//是否需要加钻石
    private bool m_IfGetDiamondBonus = false;//是否需要钻石收集满了
    private bool m_IfGetDiamondBonus2 = false;//是否钻石收集满了
    private bool m_IfGetMiniGame = false;//是否需要直接触发小游戏
    private List<int> m_DiamondList = new List<int>();//收集图标动作
    //MoneyBag
    private int m_WalletIcon = 0;
    private string m_WalletIconBonus = string.Empty;
    private bool m_IfReveal = false;
    private List<int> m_RevealList = new List<int>();
    private string m_RevealIconIndex = string.Empty;
    //00MiddleBigIcon
    private bool m_IfMiddleBigIconEvent = false;
    private bool m_IfMiddleBigIcon = false;
    private List<string> m_MiddleBigIconList = new List<string>();
    //freespin奖励
    private int m_FreeSpinAddNum = 0;
    private bool m_IfFreeSpinAdd = false;
    private List<int> m_FreeSpinAddList = new List<int>();
    //热点图标
    private bool m_IfHotSymbol = false;
    private bool m_IfHotSymbolOnce = false;
    private int m_HotSymbolTime = 0;
    private float m_HotSymbolBonusPer = 0f;
    private int m_HotSymbolIcon = 0;
    private float m_HotSymbolBonus = 0f;
    private List<int> m_HotSymbolPos = new List<int>();
    private bool m_IfPositionBonusOnce = false;
    private float m_PositionBonusBonus = 0f;
    private float m_PositionBonusBonusOne = 0f;
    private List<int> m_PositionBonusPos = new List<int>();
    //指南针图标
    private bool m_IfCompassWild = false;
    private int m_CompassWildStartPos = 0;
    private int m_CompassWildDir = 0;
    private List<int> m_CompassWildEndPos = new List<int>();
    //转盘scattar
    private bool m_IfTurntableScattar = false;
    private bool m_IfTurntableFreeSpin = false;
    private int m_TurntableScattarResult = 0;
    private List<int> m_TurntableScattarList = new List<int>();
    //有一种scattar出现时，激活所有freespin
    private string m_WildScattar = string.Empty;
    //NtoNWild的数据
    private bool m_IfNtoNWild = false;
    private List<int> m_NtoNWildStartPos = new List<int>();
    private List<int> m_NtoNWildEndPos = new List<int>();
    //respinwild
    private string m_Respin = string.Empty;
    private string m_RespinLab = string.Empty;
    private bool m_IfRespin = false;
    private int m_RespinNum = -1;
    private int m_RespinAll = 0;
    private Dictionary<int, List<int>> m_RespinAnim = new Dictionary<int, List<int>>();
    //补偿reward
    private bool m_SendCoinWithoutBuy = false;
    //自动消费的一种类型的图标出现时，需要额外消费
    private bool m_MoneyNotEnough = false;
    //JackPot
    private Dictionary<int, SlotsMachineDB.JackPotData> m_JackPotData = new Dictionary<int, SlotsMachineDB.JackPotData>();
    private List<int> m_JackPotPosData = new List<int>();
    public List<double> m_JackPotOld = new List<double>();
    //New========================================================================
    //UI
    private string m_JackPotBarName = string.Empty;//机器栏文件
    private bool m_IsJackPot = false;//是否中奖JackPot
    private string m_AllJackPotNmae = string.Empty;//全部奖池
    private string m_AllJackPotBonusType = string.Empty;//全部奖池选择类型
    private bool m_IsJackPotBonus = false;//是否中奖jackpot小游戏
    //opne
    private string m_OneJackPotName = string.Empty;//是否是一次jackpot
    private int m_OneJackPotType;//1:点选3个；2：点选4个，选3加1个2倍
    private Dictionary<int, int> m_OneJackPotPos = new Dictionary<int, int>();//点选的位置和奖励的种类:0，jackpot
    private bool m_IfOneJackPotCollect = false;//是否收集满了
    private bool m_IfOneJackPotBonus = false;//是否小游戏
    private int m_OneJackPotBonusType = 0;//小游戏类型
    private double m_OneJackPotBonusValue = 0;//小游戏金额
    //dpj
    private List<int> m_DoubleJackPotIconList = new List<int>();//doublejackpot中需要选择的图标
    private int m_SelectedDoubleJackPot = -1;//doublejackpot选择类型
    //Dragons
    private string m_DragonsBarName = string.Empty;
    private string m_DragonsAnimName = string.Empty;
    private bool m_IsDragons = false;
    private Dictionary<int, SlotsMachineDB.DragonsData> m_DragonsData = new Dictionary<int, SlotsMachineDB.DragonsData>();
    private int m_Dragon1Num = 0;
    private int m_Dragon2Num = 0;
    private int m_Dragon3Num = 0;
    private int m_Dragon4Num = 0;
    private float m_DragonsShowBonus = 0f;
    private List<int> m_DragonsPosList = new List<int>();
    private float m_DragonsBonus = 0;
    //下次free spin是否选择
    private string m_FreeSpinTurn = string.Empty;
    private bool m_IfFreeSpinTurn = false;
    private int m_FreeSpinTurnTime = 0;
    private List<int> m_FreeSpinTurnTimes = new List<int>();//free spin选择的次数
    private List<int> m_FreeSpinTurnReSult = new List<int>();//free spin结果
    /// <summary>
    /// Holds the selection index last passed to SetSellectFreeSpin or SetSellectBonusAndSpin; -1 is
    /// its starting value.
    /// </summary>
    private int m_SendFreeSpinSelect = -1;
    //二筹
    private bool m_IfDoubleGame = false;
    private long m_DoubleGameValue = 0;
    private bool m_DoubleGameResult = false;
    //其它
    private Dictionary<int, int> m_ChangeIconList = new Dictionary<int, int>();
    private int m_MutliWild = 1;
    //移动只展示一个图标
    private bool m_IfSpinOnce = false;
    //小游戏数据
    private Dictionary<int, List<int>> m_SpinBonus = new Dictionary<int, List<int>>();
    //免费选线数据：次数，随机到的结果，奖励
    private List<int> m_UseWildResult = new List<int>();
    private bool m_IfUseWild = false;
    private bool m_IfUseCoin = false;
    private bool m_IfWildProp = false;
    private int m_UseDoubleCoinResult = 0;
    //道具
    private bool m_IfStartAddProp = false;
    private bool m_IfGuidProp = false;
    private int m_AddPropType = 0;
    private int m_AddPropValue = 0;
    private bool m_IfDropCollect = false;
    private bool m_IfCollectMissionBonus = false;
    //换行(消失图标)，刷新
    private string m_DropName = string.Empty;
    /// <summary>
    /// These defaults stay in place until initAllRow overwrites them for a listed panel type; its
    /// default case leaves them unchanged.
    /// </summary>
    private int m_RowCount = 5;
    private int m_IconInRowCount = 5;
    private int m_AllIconCount = 15;
    /// <summary>
    /// Icons per reel, one entry per reel, rebuilt by initAllRow; RandSlotsIcon2 reads it to lay
    /// out the ThreeThreeThree block.
    /// </summary>
    private List<int> m_IconEachRow = new List<int>();
    /// <summary>
    /// Running start offsets: entry r is the number of icons on all reels before reel r, plus one
    /// final entry holding the total.
    /// </summary>
    private List<int> m_AddIconEachRow = new List<int>();
    private int m_RowPexL = 184;
    private int m_RowPexW = 184;
    private float m_TinyWinTime = 4f;
    private float m_SmallWinTime = 4f;
    private float m_MidWinTime = 7f;
    //Cached img path
    private Dictionary<int, List<string>> m_Imgs = new Dictionary<int, List<string>>();
    /*************************************************slots机器的数值信息*************************************/
    private List<int> m_SlotsIconNumLow = new List<int>();
    private List<int> m_SlotsIconNumHigh = new List<int>();
    //add icon
    public Dictionary<int, int> m_AddIconDList = new Dictionary<int, int>();
    private List<string> m_AddIconOnce = new List<string>();
    private string m_addIconBgDown = string.Empty;
    //changewild==========
    private string m_FreeSpinChangeWild = string.Empty;
    //min game
    public string m_MutilHigh = string.Empty;
    private string m_DailyBarScr = string.Empty;
    //新的free spin选择方式
    private List<int> m_SellectFreeSpinIndex = new List<int>();
    private List<int> m_SellectFreeSpinBonus = new List<int>();
    private List<int> m_SellectFreeSpinNum = new List<int>();
    private string m_TurntableType = string.Empty;
    //  <summary>
    //  多样奖励数据，lt    1000;pos    10;index    0;time   1;type    0
    //  </summary>
    private List<int> m_RewardBoxAnim = new List<int>();
    //  <summary>
    //  多样奖励图标动作
    //  </summary>
    private List<int> m_RewardIconAnim = new List<int>();
    //  <summary>
    //  多样奖励图标动作父对象
    //  </summary>
    private List<int> m_RewardIconAnimFather = new List<int>();
    //  <summary>
    //  多样奖励长图标动作
    //  </summary>
    private List<int> m_RewardLongIconAnim = new List<int>();
    /****************************************************老虎机显示信息区***************************************/
    //一个老虎机中，需要表现得结果，都存在buffer中
    private List<string> m_RewardIconList = new List<string>();
    private int m_IfFirstTop = 0;
    private bool m_IfTopFreeSpin = false;
    private bool m_IfTopFiveOfAKind = false;
    private bool m_IfTopBigWin = false;
    private bool m_IfTopRace = false;
    private bool m_IfTopLevel = false;
    public bool m_BigWinShow = false;
    //计时奖励
    private int m_TimeBarTime = 0;
    private int m_TimeBarType = 0;
    private int m_TimeBarGo = 0;
    private int m_TimeBarAll = 0;
    private int m_TimeBarBonusC = 0;
    private int m_TimeBarBonusT = 0;
    private int m_TimeBarBonusAll = 0;
    private string m_TimeBarPlay = string.Empty;
    //weekly bar
    private int m_DailyBarType = 0;
    private int m_DailyBarGo = 0;
    private int m_DailyBarAll = 0;
    private int m_DailyBarBonusC = 0;
    private int m_DailyBarBonusAll  = 0;
    public bool HighRollerOnce = false;
    //钻石Bonus奖励
    private string m_DiamondBarName = string.Empty;
    private string m_DiamondPointName = string.Empty;
    private string m_DiamondBonusName = string.Empty;
    //scattar额外图标
    private List<string> m_ScattarExtraPos = new List<string>();
    private Dictionary<string, string> m_ScattarExtraNum = new Dictionary<string, string>();
    private string m_HotSymbol = string.Empty;
    private string m_PositionBonus = string.Empty;
    private string m_CompassWild = string.Empty;
    private string m_CompassWildNorth = string.Empty;
    private string m_NtoNWild = string.Empty;
    private string m_pandaSpcType = string.Empty;
    //NewIconAnimName
    private string m_New256 = string.Empty;
    private string m_Reveal = string.Empty;
    private string m_MiddleBigIcon = string.Empty;
    private List<string> m_MiddleBigIconAnimList = new List<string>();
    private string m_WildAnim = string.Empty;
    private string m_NoBonus = string.Empty;
    private string m_NewWildAnim = string.Empty;
    private int m_BeforeBigWinEff = -1;
    private string m_LockWildSound = string.Empty;
    //背景Title
    private string m_BgTitle = string.Empty;
    private string m_BgTitleList = string.Empty;
    //Jack Pot
    private float m_JackPotMinBet;
    private bool m_IfJackPotMinBetStart = false;
    //小游戏
    private string m_FreeSpinWildSound = string.Empty;
    private string m_LineMultipe = string.Empty;
    private string m_HighIcon = string.Empty;
    private string m_HighIcon6 = string.Empty;
    private string m_BigAnim = string.Empty;
    private string m_LongAnimNew = string.Empty;
    private List<string> m_SlotIcon = new List<string>(); 
    private string m_BGAndSpinMusic = string.Empty;
    private int m_Multiply;
    private List<string> m_MultiWild = new List<string>();
    private int m_MutliHighValue = 0;
    private int m_SpinBonusNum = 0;
    //二筹
    private int m_FreeBet;
    //直接开始免费游戏，需要
    private int m_AutoSpinNum = 0;
    /**********************************************reward相关自定义表现********************************/
   
     private PlayTable     m_PlayerTable = new PlayTable();                                           

    /**********************************各种翻牌信息*********************************/
    
    private int               m_FreeSpinSelectType = 0;                  //FreeSpinSelect类型
    
    private int               m_FreeSpinSelectEffType=0;
    private int               m_FreeSpinBigWild = 0;
    /// <summary>
    /// Chooses the reel sizes in initAllRow, and when it is ThreeThreeThree it switches reels 1 to
    /// 3 to the block draw in RandSlotsIcon2.
    /// </summary>
    private EM_SlotPanelType    m_SlotPanel;
    /**********************************大图标数据 **********************************/
    private EM_IconBlockType           m_BlockType;
    private int                        m_BlockIconIndex = 0;
    /// <summary>
    /// Cleared and given a new base icon when reel 1's first cell is drawn; the other cells of
    /// reels 1 to 3 are offsets from that base.
    /// </summary>
    private List<int>       m_OldRandIcon = new List<int>();//保存上一行随机到的li
    /// <summary>
    /// RandSlotsIcon2 looks up keys 56, 59 and 62 here, and each entry it uses needs a numeric
    /// third element in show.
    /// </summary>
    private Dictionary<int, LongIcon> m_CanShowLongIcon = new Dictionary<int, LongIcon>();
    /**********************老虎机显示信息***********************/
    private EM_BigAdminType m_BigIconAdminType;         //收到服务器消息，需要快速创建进行的类型
    private int m_BigIconAdminIndex = 0;                  //收到服务器消息，需要快速创建进行的位置
    private int m_BigIconAdminIndexType = 0;                  //动作类别
    private Dictionary<int, string> m_BigIconAdminInfo = new Dictionary<int, string>();
    private List<int> m_BigIconAdminInfoKeys = new List<int>();
    private List<int> m_BigIconAdminIndexKeys = new List<int>();
    private string m_BigIconAdminEffType = string.Empty;
    //Change Icon
    private ChangeWild m_ChangeWildInfo = new ChangeWild();
    //Change Icon2    
    private ChangeWild m_ChangeWildInfo2 = new ChangeWild();
    //换行动画数据
    private CombBlock m_CombAnimInfo = new CombBlock();
    /**********play image/panda vs wolf*********/
    private string m_ShowSpecImgName = string.Empty;
    private int m_BigIconVideo = 2;//含义：第3个控制器播视频，其他用image
    //combmovie
    private bool m_IsPlayCombMovie;
    public string V_CombMovie = string.Empty;//whichmovie
    public string V_CombMovieRim = string.Empty;//whichmovie
    public string V_AudioMovie = string.Empty;//audiomovie
    //ABwild
    public string V_SlotsBackMovie = string.Empty;//SlotsBack
    public EM_LockWildType V_LockWildType;
    public List<int> V_LockWildIndex = new List<int>();
    public List<int> V_LockWildSoundList = new List<int>();
    //lockIcon
    public List<int> V_LockIconIndex = new List<int>();
    public List<int> V_LockIconSoundList = new List<int>();
    //接口
    public string V_FreeNotLongIcon = string.Empty;
    //NoWin
    public string V_NoWin = string.Empty;
    //Spin Bonus
    public string V_SpinBonus = string.Empty;
    public string V_SpinBonus2 = string.Empty;
    public string V_SpinBonusMain = string.Empty;
    public string V_SpinBonusAnim = string.Empty;
    public string V_SpinBonusBtn = string.Empty;
    //FreeSpinStart
    public string V_FreeSpinStartBg = string.Empty;
    public string V_FreeSpinStartPosNum = string.Empty;
    public string V_FreeSpinStartPosButton = string.Empty;
    public string V_FreeSpinStartPosLab = string.Empty;
    //FreeSpinEnd
    public string V_FreeSpinEndBg = string.Empty;
    public string V_FreeSpinEndPosNum = string.Empty;
    public string V_FreeSpinEndPosCoin = string.Empty;
    public string V_FreeSpinEndPosButton = string.Empty;
    public string V_FreeSpinRetrigger = string.Empty;
    public string V_FreeSpinRetriggerNum = string.Empty;
    public string V_EnterSound = string.Empty;
    public string V_MiniGameType = string.Empty;
    public string V_Mulitiply = string.Empty;
    public string V_Clone = string.Empty;
    //boxAnimtype
    public int V_BoxAnimType = 0;
    public string V_BoxAnimTypeNew = string.Empty;
    //bgwithtice
    public string V_BGSound = string.Empty;
    public string V_BGFreeSound = string.Empty;
    public string V_FreeSpinResName = string.Empty;//freespinhead
    public string V_FreeSpinIconName = string.Empty;//freespinicon
    public string V_ScattarExtra = string.Empty;//scattarextra
    //freespin
    public string V_FreeSpinResNameEff = string.Empty;
    public string V_FreeSpinResNameEffOnce = string.Empty;
    public string V_FreeSpinResNameEffOnceOld = string.Empty;
    public string V_MiniGameNameEffOnce = string.Empty;
    //longicon
    public string V_LongIconAniName = string.Empty;
    public string V_LongIconFreeSpinAniName = string.Empty;
    //DwarfPanda
    public string V_LoneIconIcon = string.Empty;
    public string V_StandWildPos = string.Empty;
    public string V_ZeroResName = string.Empty;
    public string V_OneResName = string.Empty;
    public string V_TwoResName = string.Empty;
    public string V_LoopResName = string.Empty;
    public string V_ZeroResName1 = string.Empty;
    public string V_OneResName1 = string.Empty;
    public string V_TwoResName1 = string.Empty;
    public string V_LoopResName1 = string.Empty;
    public List<int> V_StandWildIconIndex = new List<int>();
    public string V_StartStandWildPos = string.Empty;
    public int V_StandWildRate = 1;
    //SpeedUp
    public string V_FreeSpinAniPos = string.Empty;
    public string V_SpeedUpAnimName = string.Empty;
    public string V_SpeedUpSoundName = string.Empty;
    public string V_SpeedFiveSoundName = string.Empty;
    public string V_FirstSpeedUpAnimName = string.Empty;//背景
    public string V_FirstSpeedUpAnimName2 = string.Empty;//7操作
    public string V_FirstSpeedUpAnimNameNew = string.Empty;//7操作
    public string V_SpeedScattarNum = "0";//自动停轮的scattar连线数目
    public string V_NoBonusSpeed = string.Empty;
    public string V_SpeedUpType = string.Empty;
    //BigRankWild
    public string V_BigRankWild = string.Empty;

    public override void F_InitData()
    {
    }

    protected override void CheckAllDataReal()
    {
    }

    public override void F_GetGameDataFromServer()
    {
    }

    public override void F_ReSetData()
    {
    }

    /// <summary>
    /// 进入关卡时，初始化老虎机
    /// </summary>
    public void F_InitSlots(MissionDB.MissionInfo Mission)
    {
        Debuger.Log("F_InitSlots:" + Mission.name);
        // Clears last level's flags and win lists first. The FreeTime and MiniGame checks below
        // must come after it, because it sets both start flags to false.
        RestAllFalgValue();
        m_NowMission = Mission;
        m_lineNum = m_ruleNum = Mission.OpenRule;
        // Needs m_NowMission already assigned, because every branch reads the mission's bet type,
        // free-spin count or id.
        CountUseBet();
        m_iconStyle.Clear();
        // Every comma-separated entry must parse as an integer. Otherwise int.Parse throws and
        // none of the later setup steps run.
        string[] iconStyles = m_NowMission.icon.Split(',');
        foreach (string iconStyle in iconStyles)
        {
            m_iconStyle.Add(int.Parse(iconStyle));
        }
        // A mission with free spins still pending resumes them, and a nonzero MiniGame value
        // starts the mini game.
        m_IsStartFreeSpin = m_NowMission.FreeTime > 0;
        m_IsStartMiniGame = m_NowMission.MiniGame != 0;
        // Runs after CountUseBet so the cost uses the bet just chosen.
        costNeedUseInfo();
        // Resets the grid to 20 zero cells; stuffSlotsIcon2 later fills only cells that are still
        // zero.
        InitSlotsLine();
        ResetRewardLine();
        ReadSlotsConfig();
        // Must come before stuffSlotsIcon2, which divides by m_IconInRowCount to map each cell to
        // its reel.
        initAllRow();
        stuffSlotsIcon2();
        ReadPlayTableConfig();
    }

    private void costNeedUseInfo()
    {
        // Example: 25 lines at a multiplier of 2 gives a cost of 50. The event lets listeners
        // refresh once the new cost is in place.
        m_cost = m_lineNum * m_selMult;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, null, null);
    }

    /// <summary>
    /// Resets per-spin flags, win records, lock data and the top-banner flags. The grid, respin and
    /// dragon data are cleared separately by InitSlotsLine.
    /// </summary>
    private void RestAllFalgValue()
    {
        m_IfUseWild = false;
        m_IfUseCoin = false;
        m_IsStartFreeSpin = false;
        m_IsEndFreeSpin = false;
        m_IsEndFreeSpin2 = false;
        m_IsStartMiniGame = false;
        m_IsMaxNumIconShow = false;
        m_SlotsResult = EM_RewardStyle.noReward;
        m_Speconce = false;
        m_lastWin = 0f;
        m_FreeEndAllNum = 0;
        m_FreeEndWin = 0f;
        m_winLine.Clear();
        m_winPoint.Clear();
        m_winNum.Clear();
        m_winLineList.Clear();
        m_winLineBonus.Clear();
        m_speLine.Clear();
        m_spePoint.Clear();
        m_spePos.Clear();
        CleanAllLockWild();
        CleanAllLockIcon();
        V_StartStandWildPos = string.Empty;
        V_StandWildRate = 1;
        if (m_SelectedDoubleJackPot != -1)
        {
            m_SelectedDoubleJackPot = -1;
        }
        m_IfTopFreeSpin = false;
        m_IfTopFiveOfAKind = false;
        m_IfTopBigWin = false;
        m_IfTopRace = false;
        m_IfTopLevel = false;
    }

    /// <summary>
    /// Picks the bet for the level and passes it to the level DB in every branch. Missions with
    /// isNew 4 or 6, pending free spins or a respin always keep LastUseBet. Otherwise a positive
    /// saved bet is used only if it does not exceed the current maximum bet.
    /// </summary>
    private void CountUseBet()
    {
        if (m_NowMission.isNew == 4 || m_NowMission.isNew == 6 || m_NowMission.FreeTime > 0 || m_NowMission.IfRespin)
        {
            m_selMult = m_NowMission.LastUseBet;
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
        }
        else
        {
            // Example: saved 5 with a maximum of 10 uses 5; saved 20 with a maximum of 10, or
            // saved 0, falls back to LastUseBet.
            float savedBet = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionUseBet(m_NowMission.Id);
            if (savedBet > 0f)
            {
                if (savedBet > m_ControlMgr.m_DBMgr.m_LvDB.F_GetCanUseMaxBet())
                {
                    m_selMult = m_NowMission.LastUseBet;
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
                }
                else
                {
                    m_selMult = savedBet;
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
                }
            }
            else
            {
                m_selMult = m_NowMission.LastUseBet;
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
            }
        }
    }

    /// <summary>
    /// FreeSpinNum is an index into the mission's selectable free-spin counts, not a count. FreeAll
    /// and FreeTime both get the count at that index, and the accumulated free-spin bonus restarts
    /// at zero. An index past the end of the list throws.
    /// </summary>
    public void SetSellectFreeSpin(int FreeSpinNum)
    {
        m_SendFreeSpinSelect = FreeSpinNum;
        m_IsStartFreeSpin = true;
        m_NowMission.FreeAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeBonusAll = 0f;
    }

    /// <summary>
    /// Takes the count directly, unlike the selection setters, and leaves m_IsStartFreeSpin and
    /// m_SendFreeSpinSelect as they were.
    /// </summary>
    public void SetTurnTableFreeSpin(int FreeSpinNum)
    {
        m_NowMission.FreeAll = FreeSpinNum;
        m_NowMission.FreeTime = FreeSpinNum;
        m_NowMission.FreeBonusAll = 0f;
    }

    /// <summary>
    /// Sets the same state as SetSellectFreeSpin: FreeSpinNum indexes the selectable counts, both
    /// free-spin counters get that count, and the bonus total resets.
    /// </summary>
    public void SetSellectBonusAndSpin(int FreeBonusALLNum, int FreeSpinNum)
    {
        m_SendFreeSpinSelect = FreeSpinNum;
        m_IsStartFreeSpin = true;
        m_NowMission.FreeAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeBonusAll = 0f;
    }

    public void IAllJackPotValue()
    {
    }

    /// <summary>
    /// 按中奖线把中奖图标填入老虎机，冲突的位置使用11号图标
    /// </summary>
    private void SortWinSlotsLine(int RuleId, string WinInfo)
    {
        // The rule string lists grid cells and WinInfo lists icons in the same order, so the i-th
        // icon goes to the i-th cell. WinInfo must not have more entries than the rule has cells.
        string ruleInfo = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(RuleId);
        List<string> rulePositions = new List<string>(ruleInfo.Split(','));
        List<string> winIcons = new List<string>(WinInfo.Split(','));
        int position = 0;
        int icon = 0;
        for (int i = 0; i < winIcons.Count; i++)
        {
            position = int.Parse(rulePositions[i]);
            icon = int.Parse(winIcons[i]);
            // Example: rule 0,3,6 with icons 5,5,7 on an empty grid writes 5, 5 and 7. If cell 3
            // already held 8 from an earlier line, it turns into the wild icon; an equal icon is
            // left as is.
            if (m_slotsIcon[position] == 0)
            {
                m_slotsIcon[position] = icon;
            }
            else if (m_slotsIcon[position] != icon)
            {
                m_slotsIcon[position] = (int)EM_SoltsIconInfo.icon_wild;
            }
        }
    }

    /// <summary>
    /// Always builds 20 cells, whatever the panel type; zero marks a cell for stuffSlotsIcon2 to
    /// draw.
    /// </summary>
    private void InitSlotsLine()
    {
        m_Speconce = false;
        m_FreeEndAllNum = 0;
        m_FreeEndWin = 0f;
        m_lastWin = 0f;
        m_slotsIcon.Clear();
        for (int i = 0; i < 20; i++)
        {
            m_slotsIcon.Add(0);
        }
        V_LockWildSoundList.Clear();
        // Respin and dragon state is cleared here rather than in RestAllFalgValue, and the respin
        // counter goes back to -1.
        m_IfRespin = false;
        m_RespinNum = -1;
        m_RespinAll = 0;
        m_RespinAnim.Clear();
        m_SendCoinWithoutBuy = false;
        m_DragonsData.Clear();
        m_IsDragons = false;
        m_DragonsPosList.Clear();
        m_DragonsBonus = 0f;
        m_DragonsShowBonus = 0f;
    }

    /// <summary>
    /// 根据面板类型，初始化每个转轴的图标数目
    /// </summary>
    private void initAllRow()
    {
        // FiveThreeFive and ThreeThreeThree set the same sizes; they differ only in how
        // RandSlotsIcon2 fills reels 1 to 3. A panel type not listed keeps the previous counts and
        // reel list.
        switch (m_SlotPanel)
        {
            case EM_SlotPanelType.FiveThreeFive:
                m_RowCount = 5;
                m_IconInRowCount = 3;
                m_AllIconCount = 15;
                m_RowPexL = 184;
                m_RowPexW = 184;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                break;
            case EM_SlotPanelType.FiveFour:
                m_RowCount = 5;
                m_IconInRowCount = 4;
                m_AllIconCount = 20;
                m_RowPexL = 184;
                m_RowPexW = 138;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(4);
                break;
            case EM_SlotPanelType.FiveFive:
                m_RowCount = 5;
                m_IconInRowCount = 5;
                m_AllIconCount = 25;
                m_RowPexL = 184;
                m_RowPexW = 110;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(5);
                break;
            case EM_SlotPanelType.ThreeFourFive:
                m_RowCount = 5;
                m_IconInRowCount = 5;
                m_AllIconCount = 19;
                m_RowPexL = 184;
                m_RowPexW = 110;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(5);
                m_IconEachRow.Add(4);
                m_IconEachRow.Add(3);
                break;
            case EM_SlotPanelType.ThreeThreeThree:
                m_RowCount = 5;
                m_IconInRowCount = 3;
                m_AllIconCount = 15;
                m_RowPexL = 184;
                m_RowPexW = 184;
                m_IconEachRow.Clear();
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                m_IconEachRow.Add(3);
                break;
            default:
                break;
        }
        // Builds m_RowCount + 1 start offsets. Example for ThreeFourFive (3,4,5,4,3): 0, 3, 7, 12,
        // 16, 19, where the last value equals m_AllIconCount. The Count check keeps the final pass
        // from indexing past m_IconEachRow.
        int iconsBefore = 0;
        m_AddIconEachRow.Clear();
        for (int row = 0; row <= m_RowCount; row++)
        {
            m_AddIconEachRow.Add(iconsBefore);
            if (row < m_IconEachRow.Count)
            {
                iconsBefore += m_IconEachRow[row];
            }
        }
        // One empty image-path list per reel, keyed 0 to m_RowCount - 1.
        m_Imgs.Clear();
        for (int row = 0; row < m_RowCount; row++)
        {
            m_Imgs.Add(row, new List<string>());
        }
    }

    /// <summary>
    /// 把还没有图标的位置，随机填满
    /// </summary>
    private void stuffSlotsIcon2()
    {
        // Cells are visited in ascending order. That way reel 1's first cell is drawn before the
        // rest of the ThreeThreeThree block, and cells already set by SortWinSlotsLine are
        // skipped. Example with 3 icons per reel: cell 7 maps to reel 2, slot 1.
        m_AddIconDList.Clear();
        for (int i = 0; i < 20; i++)
        {
            if (m_slotsIcon[i] == 0)
            {
                int pos = i % m_IconInRowCount;
                int row = i / m_IconInRowCount;
                m_slotsIcon[i] = RandSlotsIcon2(row, pos);
                // CheckAddIcon runs only for cells drawn in this pass, after m_AddIconDList was
                // emptied above.
                CheckAddIcon(i);
            }
        }
    }

    /// <summary>
    /// Draws an icon for reel RowNum, slot Pos. On a ThreeThreeThree panel, reels 1 to 3 get
    /// consecutive icon ids starting from a randomly chosen long icon. Every other cell draws from
    /// the mission's icon pool minus exclusions.
    /// </summary>
    private int RandSlotsIcon2(int RowNum, int Pos)
    {
        int result = 0;
        if (m_SlotPanel == EM_SlotPanelType.ThreeThreeThree && RowNum >= 1 && RowNum <= 3)
        {
            // When called from stuffSlotsIcon2 with 3 icons per reel, Pos is below 3, so column
            // equals Pos and block is 0.
            int column = Pos % m_IconEachRow[RowNum];
            int block = Pos / m_IconEachRow[RowNum];
            if (RowNum == 1 && column == 0)
            {
                if (Pos == 0)
                {
                    m_OldRandIcon.Clear();
                }
                // With int arguments, Random.Range(0, 3) returns 0, 1 or 2, so the key is 56, 59
                // or 62; all three must be present or the lookup throws.
                int longIconKey = Random.Range(0, 3) * 3 + 56;
                m_OldRandIcon.Add(int.Parse(m_CanShowLongIcon[longIconKey].show[2]));
                result = int.Parse(m_CanShowLongIcon[longIconKey].show[2]);
            }
            else
            {
                // Example with base B: reel 1 slot 2 gets B + 2, reel 2 slot 1 gets B + 4 and reel
                // 3 slot 2 gets B + 8, covering B to B + 8 across the block.
                result = m_OldRandIcon[block] + (RowNum - 1) * m_IconInRowCount + column;
            }
        }
        else
        {
            // List.Remove drops only the first match, so an icon listed twice in the pool survives
            // a single exclusion.
            List<int> candidates = new List<int>(m_iconStyle);
            List<int> excluded;
            // Per-reel exclusions are applied first, then the free-spin or normal-spin list,
            // depending on whether a free spin is running.
            if (m_NowMission.IconOut.ContainsKey(RowNum))
            {
                excluded = m_NowMission.IconOut[RowNum];
                for (int i = 0; i < excluded.Count; i++)
                {
                    candidates.Remove(excluded[i]);
                }
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin)
            {
                excluded = m_NowMission.IconOutFreeSpin;
            }
            else
            {
                excluded = m_NowMission.IconOutSpin;
            }
            for (int i = 0; i < excluded.Count; i++)
            {
                candidates.Remove(excluded[i]);
            }
            // The scatter, bonus and wild icons (13, 12 and 11) are taken out of the draw
            // whenever HasSameIcon reports them.
            bool hasScatter = HasSameIcon((int)EM_SoltsIconInfo.icon_scattee);
            bool hasBonus = HasSameIcon((int)EM_SoltsIconInfo.icon_bonus);
            bool hasWild = HasSameIcon((int)EM_SoltsIconInfo.icon_wild);
            if (hasScatter)
            {
                candidates.Remove((int)EM_SoltsIconInfo.icon_scattee);
            }
            if (hasBonus)
            {
                candidates.Remove((int)EM_SoltsIconInfo.icon_bonus);
            }
            if (hasWild)
            {
                candidates.Remove((int)EM_SoltsIconInfo.icon_wild);
            }
            // If every icon has been excluded, the method logs an error and returns icon 1 instead
            // of drawing.
            if (candidates.Count == 0)
            {
                Debuger.LogError("当前没有可以随机的选择，位置是：");
                return 1;
            }
            // Range(0, 1000) yields 0 to 999, and taking that modulo the pool size can favour
            // lower indices. Example with 7 candidates: indices 0 to 5 each come up 143 times in
            // 1000 and index 6 only 142.
            int index = Random.Range(0, 1000) % candidates.Count;
            result = candidates[index];
        }
        return result;
    }

    /// <summary>
    /// Logs the first 15 cells as three tab-separated text lines, assuming three cells per reel.
    /// Slot 2 of every reel (cells 2, 5, 8, 11, 14) is printed first, then slot 1, then slot 0;
    /// cells 15 to 19 are not printed.
    /// </summary>
    private void OutTheSlotsIconData()
    {
        string output = string.Empty;
        for (int line = 2; line >= 0; line--)
        {
            for (int i = line; i < 15; i += 3)
            {
                output = output + m_slotsIcon[i] + "\t";
            }
            output += "\n";
        }
        Debuger.Log(output);
    }
}
