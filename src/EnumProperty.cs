using System;

/// <summary>
/// These values are set explicitly, so they keep their numbers when entries are reordered.
/// </summary>
public enum EM_ADVideoType
{
    DisplayOffers = 1,          //显示有没有offers必有
    NoDisplayOffers = 2,        //offers关闭时候
    DisplaySuccess = 3,         //成功之后显示offers
    DisplayFaild = 4,           //失败之后显示offers
    OffersError = 5,            //offers 错误是显示
    FirstNoOffersYes = 6,       //第一次加载且显示offers
    FirstNoOffersNo = 7,        //第一次加载但是不显示offers
}
/// <summary>
/// Values are explicit. None=2 sits between the real account kinds, so ordering gives no ranking.
/// </summary>
public enum EM_AccoutStyle
{
    Guest = 0,
    FaceBook=1,
    None=2,
    Emial=3,
}
public enum EM_ActicityWinType
{
    image = 0,
    vip = 1,
    signin = 2,
    card = 3,
    firstpurchase = 4,
    fund = 5,
    mall = 6,
    purchase = 7,
    newgame = 8,
    GooglePlay=9,
}
/// <summary>
/// FirstPay..DoubleGift take 0..11 implicitly. The explicit list then resumes at 13, so 12 has no
/// name. Inserting into the implicit block renumbers every member after the insertion point.
/// </summary>
public enum EM_ActiveType
{
    FirstPay=0,			//首充活动
	Exp,				//经验活动
	Tournament,			//比赛活动
	TimePurchase,		//赛前购买
	PayShop,			//支付界面
	Herf,
	DoubleVip,			//VIP双倍
	DoubleCoin,			//金币双倍
	DoubleClaim,		//奖金双倍
	HalfClaim,			//奖金对半
	FirstVip,			//VIP活动
	DoubleGift,			//赠送双倍
    WinDouble=13,
    RaceDouble=14,
    LoginDouble=15,
    PiggyDouble=16,
    MegaDouble=17,
    FundDouble=18,
    DiamPurchase=19,
    PropPurchase=20,
    DoubleCoinPurchase=21,
    TimePurchaseNew=22,
}
// ShowControlAlert 返回值
public enum EM_AlertRetVal
{
    OK,
    Cancel,
    forgo,
}
    
/// <summary>
/// 提示框类型枚举 
/// </summary>
public enum EM_AlertStyle
{
 
    MessageBox, // 通常提示框
    topRankInfo, //TopAward界面
    AboutUs, //关于我们
    Setting,//设置
    GoToRate,//评分
    InBox,//Bag礼物盒子
    RaceEndIsWin,//比赛结束赢
    RaceEndOnly,//比赛结束
    ContactUs,//联系我们
    NewVersionUpdate,//更新提示
    AllIconSame,
    PlayerLvUp,//升级提示
    OpenNewMission,//开启新关卡
    MoneyNotEnough,//金币不足跳转界面
    BigWinEff,//BigWin特效
    MageWinEff,//MageWin特效
    ActiveInfo,//活动信息
    FreeSpinEnd,//FreeSpin结束
    LoadingAnim,//Loading转动特效
    Shop,//Shop商城界面跳转
    PropShop,//PropShop道具商城跳转
    InviteFriend,//邀请朋友
    SendGift,//送礼
    errInfo,//错误信息
    Quit,//退出
    ShopPayEnd,//商城购买结束界面
    GetMoreGold,//GetMoreGold得到更多金币的界面(广告或者支付)
    DayBouns,//每天Bonus
    DownLoadConfirm,//下载确认
    DownLoadInfo,//下载信息
    SpecRuleShow,//比赛规则展示
    PlayGameMovie,//广告自动播放动画
    VipInfo,//VIP信息提示
    NewFreeSpin,//FreeSpin
    CheckBag,//检查Bag
    FiveInARow,//比赛过程中5个一样
    NotEnoughCoinsInfo,//当金币不足的时候提示
    DiamondBonus,//DiamondBonus
    FreeBet,//FreeBet
    SpinBonus,//SpinBonus
    NotEnoughCoinsAd,//金币不足提示购买界面
    SurperWinEff,
    SpinBonusNew,
    GiftsSystem,
    FacebookLogin,
    Respin,
    LoadingResBag,
    BackToLobby,
    PigCoins,
    SelectFreeSpin,
    SendCoin,
    DayBouns2,
    Fund,//基金活动
    Card,//卡片活动
    WelcomeNovice,//欢迎新手
    PropTips,
    LockProp,
    AddProp,
    DoubleJackPot,
    OneJackPotBonus,
    AllJackPotReward,
    PandaAnim,
    MiniGameStart,
    TurntableScattar,
    BeforeBigWinEff,
    RateUsGifts,//评论送钻石
    FirstPurch,
    CollectMission,
    DropCollectMis,
    GoogleAd,
    JackPotBet,
    TimeBarBonus,
    DailyBarBonus,
    HighRoller,
    DoubleGame,
    FreeSpinTurn,
}
/// <summary>
/// Starts at 1, so a default(EM_AllJackPotType) of 0 has no name.
/// </summary>
public enum EM_AllJackPotType
{
    Mini=1,
    Major=2,
    Mega=3,
    Mega1=4,
    Mega2=5,
}
public enum EM_BGMusic
{
    /// <summary>
    /// None=-1 lets gameBG take 0 implicitly.
    /// </summary>
    None = -1,
    gameBG
}
/// <summary>
/// Starts at 1; 0 is unnamed.
/// </summary>
public enum EM_BagItemType
{
    Coin=1,
	Diam=2,
	Wild=3,
	Double=4,
}
public enum EM_BagPanelType
{
    NoFbBag,      //FB未绑定礼物界面
    HasFbNoFriendBag,//有FB绑定无好友界面
    HasFbHasFriendBag//有FB绑定也有好友
}
/// <summary>
/// Each size takes the next number in rows-by-columns order, from 3x3=1 to 5x5=9.
/// </summary>
public enum EM_BigAdminType
{
    None=0,
    BigIcon3x3=1,
    BigIcon3x4=2,
    BigIcon3x5=3,
    BigIcon4x3=4,
    BigIcon4x4=5,
    BigIcon4x5=6,
    BigIcon5x3=7,
    BigIcon5x4=8,
    BigIcon5x5=9,
}
public enum EM_BigIconShowType
{
    Admin=1,
    Video=2,
}
/// <summary>
/// The last four entries, 11 to 14, mirror the item kinds in EM_BagItemType under different
/// numbers.
/// </summary>
public enum EM_BonusStyle
{
    invite=1,			//邀请活动
    send=2,			//赠送礼物
    receive=3,			//领取礼物
    GCM=4,				//推送信息
    LevelUP=5,			//升级界面
    Race=6,				//参赛界面
    FriendRequest=7,	//请求界面
    dailybonus=8,		//每日奖励
    FbShare=9,			//分享获得金币使用
    PackAge=10,			//对获得的金币道具进行分析
    Coins=11,
    Diam=12,
    Wild=13,
    Double=14,
}
public enum EM_BonusValueStyle
{
    Bonus=1,				//bonus
	FreeSpin=2,			//freespin
}
public enum EM_ContentBtnAnim
{
    /// <summary>
    /// 缩放方式产生效果
    /// </summary>
    scanf,
    /// <summary>
    /// 单一位置方式产生效果
    /// </summary>
    pos,
    /// <summary>
    /// 透明方式产生效果
    /// </summary>
    al,
    /// <summary>
    /// 叠加使用透明和单一方式产生效果
    /// </summary>
    caton,
}
/// <summary>
/// Claim=1 fixes the base, so the following implicit entries run 2..12.
/// </summary>
public enum EM_CtrlsType
{
	Claim=1,			//奖金信息
	RookieGift,		//新手礼包按钮
	Vip,			//Vip按钮 
	Signin,			//每日签到 
	LevelGift,		//升级礼包按钮
	Tournament,		//比赛房间礼包
	Activity,		//活动界面
    Prop,           //Prop购宝
    Pig,            //Pig小猪
    FirstPay,       //FirstPay
    DiamShop,       //DiamShop
    PropShop,       //PropShop
}
/// <summary>
/// The numbers jump from 10 to 20, so the values are not a contiguous range.
/// </summary>
public enum EM_DraGonsType
{
    DraGons1=8,
    DraGons2=9,
    DraGons3=10,
    DraGons4=20,
}
public enum EM_EffectType
{
    /// <summary>
    /// 无特效效果
    /// </summary>
    none,
    /// <summary>
    /// 普通的button特效
    /// </summary>
    NorBtnEff
}
    //错误消息枚举
public enum EM_ErrType
{
    MaintainNetWork=1001,
    MontyNotEnought=20001,
    GameIsNotComp=20002,	//该关卡已经解锁
	GameIsPlayed=20003,	//是否正在进行中
	LevelUnlock=20004,         //等级未解锁
    FacebookUnlock=20005,      //未登陆FB
    VipUnlock=20006,//Vip未解锁
    DownLoadResErr=30001,  //下载错误
    FreeSpaceNotEnough=30002,  //手机空间不足
    accountErr=30003,//账号异常
    BonusErr=30004,
    LevelBetErr=30005,//锁住
    HadGetReward=50002,//已经领取过
	NetConnectAgain=99994,	//网络发生错误，请重新尝试！！！
	BagBonus=99995,	//检查礼物盒子出现错误
	FBUserLike=99996,	//该FB账户Like过
	FBInitTimeOut=99997,	//FB初始化失败
	FBUserFirstLogin=99998,	//FB初次登陆
	NetConnectLost=99999,	//请检查网络状态
	FBInvite=100000,	//FB邀请显示窗体出错
	StartGameBag=100001,	//Bag初始化出错
	StartGameGcm=100002,	//GCM初始化错误
}
public enum EM_FBInviteStyle
{
    FBInvite = 1
}
/// <summary>
/// Every event has an explicit number, 0 to 124 with no gaps. New events can be appended without
/// renumbering.
/// </summary>
public enum EM_GAMEEVENT
{
    slotsInfoChange = 0,//slots数据改变通知
    slotsInfoChangeFirst = 1,//slots数据第一次改变通知
    PlayerInfoChange = 2,//playerinfo数据改变通知
	CheckVerOk = 3,	//检查完成版本通知
	StartSpin =4,	//开始摇动(点击Spin按钮)通知
	/// <summary>
	/// Note: this says SpinEnd is called when the endless loop starts.
	/// </summary>
	SpinEnd = 5,   // 死循环开始的时候调用
	CanSpin = 6,	//可以再次摇动通知
	FreeSpin = 7,    //freeSPin 开始
	EndFreeSpin = 8,	//freespin 循环结束
	EndFreeSpinStart =9,//freeSpin开始
	DelayCoinsAdd=10,//中金币过程中产生的延时同步
	PayComplete = 11,	//支付完成
    DownLoadComplete=12,//下载完成
    miniGameChange=13,//MiniGame开始
    miniGameEnd=14,//MiniGame结束
    RaceOpenValue=15,//比赛开放情况改变
    RaceInfoChange=16,//有了比赛信息
    playerInfoOk=17,//玩家数据查询得到
    missionInfoOk=18,//关卡信息查询数据得到
    slotsResultOk=19,//游戏结果得到
	miniGameOk=20,	//小游戏开始获得信息
	VipInfoOk=21,	//VipInfo信息过来
	CollectOk=22,	//领取每日礼物成功
	CollectNotOk=23,//领取每日礼物失败
	CollectOk2=24,	//领取升级礼物成功
	CollectNotOk2=25,//领取升级礼物失败
	ActiveOk=26,	//活动界面信息获得
	AllRankOk=27,    //入住信息获得
    AllNewsOk=28,  // 新闻返回
	ShopOk=29,	//取得Shop信息
	CheckPay=30,	//充值是否成功
	CheckDayBonus=31,//检查每日Bonus
	SelfLog=32,	//自定义提示信息
	GoldChangeSpec=33,	//金币改变时候进行跳动计数
	CanSendInfoOk=34,	//返回礼物信息
	SendGiftInfoOk=35,	//返回是否赠送礼物
	CollectGiftInfoOk=36,//是否领取礼物
	FriendListSortOk=37,//好友排序成功
	FriendListSortNotOk=38,//好友排序失败
	InviteSuccessOk=39,	//邀请好友成功
	InviteSuccessNotOk=40,	//邀请好友失败
	GetSendGiftsOK=41,	//获取领取的礼物成功
	GetSendGiftsNotOK=42,//获取领取的礼物失败
	SendGiftsFriendOK=43,//赠送礼物成功
	SendGiftsFriendNotOK=44,	//赠送礼物失败
	bagListOK = 45,//bag获取成功
	bagListNotOK = 46,
	GetBagOK = 47,//得到礼物成功
	GetBagNotOK= 48,
	GetFBFriendOK = 49,///得FB朋友成功
	GetFBFriendNotOK = 50,
	SendGiftButtenOn = 51,	//实际访问结束改变按钮的状态
	StartPlayIconAnim =52,	//广告动画开始
	EndPlayIconAnim =53,	//广告动画结束
	BagListSortOK = 54,	//界面中不需要知道
	GetFBInvite = 55,//FB邀请的时候进行消息广播
	HadGetBagBefore = 56,//关于FB好友提示---
	LevelUpAddCoinAinm = 57,//升级发放奖励动画
	RaceEndAddCoinAinm = 58,//比赛完毕将金币添加
	AddCoinAnimEnd = 59,//添加金币动画结束
	EscCloseAlert=60,//关闭Alert的时候进行按键关闭
    DiamondPoint=61,//钻石MiniGame开始
    DiamondPointEnd=62,
    DiamondBonus=63,//钻石Callback开始
    DiamondBonusEnd=64,
    EndDiaMondNOtice=65,//关闭用户的新手通知
	StartClone=66,   //启动克隆
	IconStopChangeClone=67,   //克隆icon停止变换
	EndClone=68,   //关闭克隆
	StopWinSound=69, //关闭胜利的声音
    MultiWildSound=70,
    MissionGroupMove=71,
    MissionGroupDelName = 72,
    IfDelayRace = 73,//是否比赛开始获得奖励动画进行结束
    ScenceTouchStop = 74,
    ScenceTouchStart = 75,
    PlayTableInfo = 76,
    FreeSpinShowSpin = 77,
    FreeSpinClickSpin = 78,
    ScenceSelect = 79,
    MoneyNotEnoughAd = 80,  //钱不够广告播放
    AdVideoEndAddCoin = 81,//广告播放结束给coin
    OnlyAddCoinAdmin =82, //只添加动画效果
    OnlyAddCoinAdmin2 = 83, 
    OnlyAddCoinAdminFloat =84, 
    JackPotEnd = 85,
    ShowLineBackGroundEff=86,
    ChangeIconPic=87,
    ChangeIconPicAlpha=88,
    EndReveal = 89,
    ClearScence = 90,
    HotSymbol = 91,
    Respin = 92,//respinstart
    NewPlayerNotice = 93,//新游戏通知--比如气泡消失
    SpinStop = 94,//敲冰快速停止
    GetPigCoins = 95,//获得了pig的coins
    EndShare = 96,
    ReceiveAddCoin = 97, //收到金币
    DargonsEnd = 98,//dargons结束
    ChangeSound = 99,//声音环境改变
    FreeSpinClickSpinStart = 100,//freespin点击开始
    GetFundResultt = 101,
    GetCardResultt = 102,
    GetBuyPropResult = 103,        //购买prop返回值
    PropWildAnim = 104,
    PropWildEndAnim = 105,
    PropCoinDiamEff = 106,//钻石或者金币块使用PropWild之后的效果
    StopAutoSpinOutSide = 107,
    JackPotMissonOk = 108,
    OneJackPot=109,//由于Iconjackpot来进行获得coins之后进行转动
    OnClickMissionInWindow=110,
    RateUsWindow = 111,//Remote push
    FastMode = 112,//快速scatter动画模式
    ReceiveVideo777 = 113,
    CollectMission=114,
    SpinSound = 115,
    CoinsTrack = 116,
    AddCoin = 117,
    TimeBar = 118,
    DailyBar = 119,
    DailyTurntable = 120,
    ScenceViewRace = 121,
    AddRank = 122,
    AddRankEff = 123,
    DoubleGame = 124,
}
public enum EM_GameBox
{
    AnimBox
}
// 结束胜利时调用
public enum EM_GameEndWin
{
    OnlyEnd,
}
// 网络类型
public enum EM_GameNetType
{
    LocalHost,  //本地文件
    WebHost91,  //91新的测试平台
}
public enum EM_GameStartWin
{
    OnlyStart, //通常
    ThreeSelectOne,//三选一
}
public enum EM_GameVerType
{
    testLocal=1, //---本地不验证
    Web91=2,    //---91文件服务器
    apple=3,    //---apple store正式服务器
}
/// <summary>
/// 全局管理所用的一些通用数据
/// </summary>
public enum EM_GlobalKey
{
    isCheckedVer,		        //---app是否验证过版本
}
/// <summary>
/// None is 0, and each block value equals its side length.
/// </summary>
public enum EM_IconBlockType
{
    None,
    Block2x2=2,
    Block3x3=3,
}
/// <summary>
/// jackpot类型
/// </summary>
public enum EM_JackPotType
{
    Mini=1,
    Major=2,
    Grand=4,
    Mega=3,
}
public enum EM_LineStyle
{
    /// <summary>
    /// 中间线
    /// </summary>
    center = 1,
    /// <summary>
    /// 底部线
    /// </summary>
    down = 2,
    /// <summary>
    /// 顶部线
    /// </summary>
    top = 3
}
public enum EM_LockWildType
{
    None,
    NorWild,   //--1x1普通wild
    LongWild   //--1x3 wild转的
}
public enum EM_MiniGameType
{
    None,
    Selectlimit,//MaxHits
    SelectSame,//SriLangkan
    SelectPickNum,//TwoOneThree,ChooseOneView
    SelectMutli,//pickbonus
}
public enum EM_MulitWildType
{
    MulitWild_1=1, //--2x1 wild
	MulitWild_2=2, //--2x2 wild
	MulitWild_3=3, //--3x3 wild
}
/// <summary>
/// Each value equals its multiplier, so casting to int gives the factor directly.
/// </summary>
public enum EM_MulitiplyType
{
    Mulitiply_1=1,
    Mulitiply_2=2,
    Mulitiply_3=3,
    Mulitiply_5=5,
    Mulitiply_7=7,
    Mulitiply_10=10,
}
/// <summary>
/// The numbers skip 3, so not every value in range 1..6 has a name.
/// </summary>
public enum EM_NewGameType
{
    FratureGame=1,
    NewGame=2,
    highroller=4,
    hot=5, 
    FixBet=6,
}
/// <summary>
/// Values are sparse: 24, 26, 27, 30, 36 and 42 to 45 are unnamed. Casting an arbitrary int can
/// yield an unnamed value.
/// </summary>
public enum EM_NewPlayType
{
    MiddleBigIcon=18,
    CompassWild=19,
    HotSymBol=20,
    Respin=21,
    WalletBar=22,
    NtoNWild=23,
    DragonsBar=25,
    IndiaAllJackPot=28,
    OneJackPot=29,
    PositionBonus=31,
    IconWild=32,
    SpinWin=33,//专门针对Treasure game的一种模式
    ExpWild2=34,//经验icon以特效爆表的时候
    BigRankWild=35,//Genies
    TurntableScattar=37,//转盘Bonus
    IconWild2=38,
    TurntableScattar2=39,//转盘Admin
    FreeSpinAdd=40,
    GeniesCollect=41,//Genies收集
    ScattarExtra=46,//scatter 过多
    AllJackPotDia=47,//JackPot(Mini,Major,Mega)
    TimeBar=48,//TimeBar
    FreeSpinTurn=49,
    SpinWin2 = 50,//针对Big1模式
    IconWild3 = 51,//IconWild3
}
public enum EM_NotEnoughType
{
    ShopAndActive=1,//增加Active和Shop入口
	OnlyActive=2,//只增加Active入口
	OnlyShop=3,
}
public enum EM_PlayMovieTrigger
{
    None,
    CombBlock,    // 符合一定要求的转盘效果之后播放
    FreeSpin,      // FreeSpin之后播放
    Bonus,         // 通常的
}
/// <summary>
/// Numbered from 1001, so the prop values do not overlap the small values in EM_BagItemType.
/// </summary>
public enum EM_PropType
{
    PropWild=1001,
    PropDoubleCoin=1002,
}
/// <summary>
/// race类型
/// </summary>
public enum EM_RaceType{
    /// <summary>
    /// 通常比赛
    /// </summary>
	common=1,	
    /// <summary>
    /// 特殊比赛房间
    /// </summary>
	red=2,	
}
//slots游戏奖励的种类
public enum EM_RewardStyle
{
    noReward = 0,
    goldReward = 1,
    multiGoldReward = 2,
    SpecialReward = 3,
    goldAndSpecial = 4,//激励奖励和特殊奖励同事存在
}
public enum EM_SelectFreeSpinType
{
    WildFreeSpin = 0,
    BonusFreeSpin = 1,
    WildFreeSpinOnce = 2,
}
public enum EM_ShareStyle
{
    /// <summary>
    /// 同样
    /// </summary>
    Same5,
    /// <summary>
    /// 升级
    /// </summary>
    LevelUp,
    /// <summary>
    /// 比赛获得
    /// </summary>
    WinRace,
    EndFB,
    EndFBNoShop,
}
/// <summary>
/// 界面上显示比赛信息的选项蛋
/// </summary>
public enum EM_ShowRaceInfo
{
    /// <summary>
    /// 什么不显示
    /// </summary>
    None,
    /// <summary>
    /// 奖励信息
    /// </summary>
    Reward,
    /// <summary>
    /// 排名信息
    /// </summary>
    Rank,
    /// <summary>
    /// 历史信息
    /// </summary>
    History
}
/// <summary>
/// The comments list each layout as rows*columns variants.
/// </summary>
public enum EM_SlotPanelType
{
	ThreeToFive,	//3*3 3*4 3*5
	FourToFive,	//4*3 4*4 4*5
	FiveToFive,	//5*3 5*4 5*5
    ThreeFourFiveFourThree,//3*5 4*5 5*5 4*5 3*5
    ThreeThreeThree,
    FiveThreeFive = ThreeToFive,
    FiveToThree = ThreeToFive,
    FiveFour = FourToFive,
    FiveFive = FiveToFive,
    ThreeFourFive = ThreeFourFiveFourThree,
}
/// <summary>
/// None..standWild take 0..6 implicitly, and BigIconAdmin jumps to 14.
/// </summary>
public enum EM_SlotsGameStyle
{
    None,// 常规
    LongIcon,// 变长
    WildChange, // 变成wild
    freeLockWild, // 停留wild
    combinedIcon, // 合作icon
    wildReal,   // wild替代
    standWild,  // 固定wild
    BigIconAdmin=14, // 转变到Admin大图标
}
/// <summary>
/// icon_1..icon_10 are 1..10, then wild, bonus and scattee follow as 11, 12 and 13. 14 and 16 are
/// unnamed.
/// </summary>
public enum EM_SoltsIconInfo
{
    NoSet,
    icon_1=1,
    icon_2,
    icon_3,
    icon_4,
    icon_5,
    icon_6,
    icon_7,
    icon_8,
    icon_9,
    icon_10,
    icon_wild,
    icon_bonus,
    icon_scattee,
    icon_changeWild=15,
    icon_SpinBonus=17,
    icon_IconBonus=18,
}
public enum EM_SpecialRewardStyle
{
    None,//没有特殊奖励
    MiniGame,//小游戏
    freeSpin,//freeSpin
    JackPoint,//jackPoint
}
public enum EM_SpinBonusType
{
    SpinBonus_Coin = 1
}
public enum EM_ThemeType
{
    Default=0,
    Snow=1,
    NewYear=2,
    love =3,
}
public enum EM_TimeBarType
{
    Spin=1,
    FiveAKind=2,
    CollectIcon=3,
}
public enum EM_TipsStyle
{
    Notice,//通知提示(连接错误通知)
}
/// <summary>
/// Top1..Top5 are 1..5, and the time ranges continue at 6, 7 and 8.
/// </summary>
public enum EM_TopStyle
{
    None=0,
	Top1=1,	//Top1
	Top2,	//Top2
	Top3,	//Top3
	Top4,	//Top4
	Top5,	//Top5
	
	ThisWeek=6,	//这个星期范围
	ThisMonth,	//这个月范围
	AllTime,	//全部范围
}
public enum EM_WinRewardAnimStyle
{
    /// <summary>
    /// 小金币奖励
    /// </summary>
    smallWin,
    /// <summary>
    /// 大金币奖励
    /// </summary>
    bigWin,
    /// <summary>
    /// 超大金币奖励
    /// </summary>
    megaWin,
    /// <summary>
    /// 很大很大金币奖励
    /// </summary>
    surperWin
}
//声音的类型
public enum EM_WinRewardAudioStyle
{
    smallWin,
    midWin,
    tinyWin,
    none,
}
public enum EUVPlayMode
{
    /// <summary>
    /// 循环
    /// </summary>
    Loop,
    /// <summary>
    /// 一次播放
    /// </summary>
    Once
}
