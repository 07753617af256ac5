/*
 * Connects the game to Android and outside services: Start loads platform settings from the string
 * table, and lazily cached Java handles carry billing, analytics, push, e-mail and device queries.
 * F_CheckNewVersion posts to the check address, and NewVersion_CallBack spreads the XML reply over
 * the DB manager, rerunning the check after a redirect. F_BuyItem sends a purchase to the Java
 * billing object, and BuyItemInfo_CallBack routes its JSON answer by the stored product id. Update
 * treats a gap of over 90 seconds between frames as a return from background and, unless a
 * purchase is pending, settles pending rewards and reloads the login scene.
 */
using LitJson;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Globalization;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using Debug = UnityEngine.Debug;
using Facebook;
using Facebook.MiniJSON;

/// <summary>
/// Android平台相关功能
/// </summary>
public class PhoneHelper : ViewBase
{
     /// <summary>
     /// Local game version. Start overwrites it from the string table, NewVersion_CallBack compares
     /// it with the server's version, and GetEventTrack appends it to every tracked action.
     /// </summary>
     [SerializeField]
    private float m_gameVer = 1.2f;
     /// <summary>
     /// Settings version. Start overwrites it from the string table; it feeds the support e-mail
     /// subject and the V_gameVerSetting property.
     /// </summary>
     [SerializeField]
    private float m_gameVerSetting = 1.2f;
    /// <summary>
    /// Platform label, replaced in Start from the string table and used as the last argument of the
    /// support e-mail subject.
    /// </summary>
    [SerializeField]
    private string m_gamePlatform = "Google";

     [SerializeField]
    private string m_serverUrl = string.Empty;
     /// <summary>
     /// Cache for F_GetUUID. Once filled on Android it is kept, so its prefix stays the check id
     /// that was current at the first call, even if a redirect later changes m_CheckVerId.
     /// </summary>
     [SerializeField]
    private string m_UUID = string.Empty;
     /// <summary>
     /// This and the next three Java class names are read from the string table in Start. The lazy
     /// getters bind to them on first use, so no Java call may happen before Start has run.
     /// </summary>
     [SerializeField]
    private string AndroidSlotUitlsClass = string.Empty;
     [SerializeField]
    private string AndroidBillingClass = string.Empty;
    [SerializeField]
    private string AndroidGoogleAnalyClass = string.Empty;
    [SerializeField]
    private string AndroidGNewClass = string.Empty;
    /// <summary>
    /// Store rating link opened by F_GotoPlayLike. NewVersion_CallBack replaces it only when the
    /// reply carries a rate attribute.
    /// </summary>
    [SerializeField]
    public string m_GooglePlayAdd = string.Empty;
    /// <summary>
    /// Read from the string table in Start, then overwritten by the reply's fbapp attribute, which
    /// the version callback requires.
    /// </summary>
    [SerializeField]
    public string m_FBHomeAdd = string.Empty;
    [SerializeField]
    public string m_FBLikeAdd = string.Empty;
    [SerializeField]
    public string m_GameName = string.Empty;
    /// <summary>
    /// Release notes from the reply's release attribute, with each literal backslash-n pair turned
    /// into a real line break.
    /// </summary>
    [SerializeField]
    public string m_UpdateMsg = string.Empty;
    [SerializeField]
    public string m_UpdateUrl = string.Empty;
    [SerializeField]
    public string m_Desc = string.Empty;
    /// <summary>
    /// Recipient of F_SendEmail; the inspector value is replaced in Start from the string table.
    /// </summary>
    [SerializeField]
    private string m_EmailAdd = "support@mail.example";

    /// <summary>
    /// Created lazily by findJavaGoogleAnalyClass; every Get*Track call on Android goes through
    /// this handle.
    /// </summary>
    private AndroidJavaClass m_javaGoogleAnaly = null;

    /// <summary>
    /// Passed to Advertisement.Initialize in Start. zoneId is the placement that CheckAd tests with
    /// Advertisement.IsReady and StartADPlay shows.
    /// </summary>
    [SerializeField]
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    [SerializeField]
    public string zoneId = "rewardedVideo";

    /// <summary>
    /// Cached handle for the utility Java class named by AndroidSlotUitlsClass, filled by
    /// findJavaClass.
    /// </summary>
    private AndroidJavaClass m_javaC;

    /// <summary>
    /// Billing object. findJavaBillingClass creates it with two constructor arguments, or
    /// F_InitShopItem replaces it with one that also receives the product id.
    /// </summary>
    private AndroidJavaObject m_PayJaveObj;

    /// <summary>
    /// Cached by findJavaNewClass.
    /// </summary>
    private AndroidJavaClass m_NewJaveObj;

    /// <summary>
    /// Version-check endpoint. NewVersion_CallBack rewrites it on a redirect. When it equals the
    /// fixed test address, Start turns on debug mode and GetEventTrack adds the _Test suffix.
    /// </summary>
    [SerializeField]
    private string m_CheckVerAdd = "http://203.0.113.1/slot/loading";
    /// <summary>
    /// Game id. It is sent with the version check, prefixed to the UUID and written into e-mails.
    /// Start reads it from the string table, and a redirect reply replaces it.
    /// </summary>
    [SerializeField]
    public string m_CheckVerId = "21345";
    /// <summary>
    /// First constructor argument of the Java billing object, loaded from the string table in
    /// Start.
    /// </summary>
    [SerializeField]
    private string m_PublicKey = string.Empty;
    /// <summary>
    /// When true, F_CheckNewVersion skips the request and raises CheckVerOk at once.
    /// </summary>
    private bool m_IsCheckVer = false;
    /// <summary>
    /// Theme index from the reply's theme attribute, reset to 0 when the attribute is absent.
    /// int.Parse throws on a non-integer, and the callback's catch turns that into the error alert.
    /// </summary>
    [SerializeField]
    public int m_Theme = 0;

    /// <summary>
    /// True from F_BuyItem until BuyItemInfo_CallBack. While it is set, Update skips its reload, so
    /// time spent on the store screen does not send the player back to login.
    /// </summary>
    private bool m_ifBuyGoogle = false;

    /// <summary>
    /// Maintenance message and button text from an error reply. They are exposed through
    /// V_MaintainText and V_ManitainBtn and cleared at the start of every version reply.
    /// </summary>
    private string m_maintainText = string.Empty;
    private string m_manitainBtn = string.Empty;
    /// <summary>
    /// Test-mode flag handed to Advertisement.Initialize; Start sets it to follow IfDebug.
    /// </summary>
    private bool m_enableTestMode = false;
    /// <summary>
    /// Selects the video ad path in CheckAd and StartADPlay: InitUnity, InitVungle and InitApplovin
    /// set it to 0, 1 and 2. The default of 1 remains when Start finds Advertisement unsupported.
    /// </summary>
    private int m_VideoAdNetwork = 1;
    [SerializeField]
    private string m_NowPidId = string.Empty;
    
    /// <summary>
    /// Package name and value for a pending package reward. When IfGoogleBag is set, Update
    /// consumes them and passes GoogleFileNum to F_GetGoogleBag if the package is installed.
    /// </summary>
    public string GoogleNum = string.Empty;
    public string GoogleFileNum = string.Empty;

    /// <summary>
    /// Holds the argument of the last CheckAd call, so the later start, end and failure callbacks
    /// track under the matching event name.
    /// </summary>
    bool m_IfNotEnough=false;

    /// <summary>
    /// Purchase type stored by F_BuyItem; it is passed on only to the general shop verification.
    /// </summary>
    private int m_DescType = 0;

    /// <summary>
    /// Makes sure the Facebook SDK is initialised and logs an app activation. When the SDK is not
    /// ready yet, activation is deferred to the init callback.
    /// </summary>
    void Awake()
    {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            FB.Init(() => {
                FB.ActivateApp();
            });
        }
    }

     // Use this for initialization
    void Start()
    {
         // A check address equal to the fixed test address turns on debug mode. That also enables
         // logging, ad test mode and the once-a-second memory poll in Update.
         if (m_CheckVerAdd == "http://203.0.113.2:8080/slot/loading")
        {
            IfDebug = true;
        }
        if (IfDebug)
        {
            Debuger.EnableLog = true;
            m_enableTestMode = true;
            F_GetTotalMem();
            F_GetAvailMem();
        }
        else
        {
            Debuger.EnableLog = false;
            m_enableTestMode = false;
        }


        // Ads are initialised only where the ad SDK reports support. InitUnity then selects
        // network 0; otherwise m_VideoAdNetwork keeps its default.
        if (Advertisement.isSupported) {
            Advertisement.Initialize(gameId, m_enableTestMode);
            InitUnity(gameId, zoneId);
        }

        //将一些数据库里的数据提前加载
        safeUseDB();
          // safeUseDB must run before these reads. Each field comes from a fixed string-table id,
          // so inspector values for these fields are overwritten on every start.
          m_CheckVerId=ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50000);
        m_GameName = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001);

        m_FBHomeAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50003);
        
        m_FBLikeAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50004);

        m_EmailAdd = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50005);
        
        AndroidSlotUitlsClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50006);

        AndroidBillingClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50007);

        m_PublicKey = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50008);
        
        // InvariantCulture makes a value such as "1.2" parse the same on devices whose locale uses
        // a decimal comma. A non-numeric entry throws here and stops the rest of Start.
        m_gameVer =float.Parse( ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50009), CultureInfo.InvariantCulture);

        AndroidGoogleAnalyClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50011);
        AndroidGNewClass = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50015);

        m_gameVerSetting =float.Parse( ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50012), CultureInfo.InvariantCulture);

       
        m_gamePlatform = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50013);

        // m_StartTime anchors the session length sent by GetTimingTrackQuit; m_TimeOutReloadGo
        // starts the gap timer read by Update.
        m_StartTime = System.DateTime.Now.Ticks;
        m_TimeOutReloadGo = System.DateTime.Now;
    }
    /// <summary>
    /// The first pause records the time, so the next Update can measure how long the app was away.
    /// A further pause before a focus call clears the flags sets isFocus instead.
    /// </summary>
    void OnApplicationPause()
    {
        if (!isPause)
        {
            m_TimeOutReloadGo = System.DateTime.Now;
        }
        else
        {
            isFocus = true;
        }
        isPause = true;
    }
    /// <summary>
    /// isPause and isFocus form a handshake: Facebook activation runs only on a focus call that
    /// finds isFocus already set. Example: pause sets isPause; the first focus sets isFocus; the
    /// second focus activates and clears both.
    /// </summary>
    bool isPause = false;
    bool isFocus = false;
    void OnApplicationFocus()
    {
        // Clearing isPause here also keeps the block below from re-arming isFocus in the same
        // call.
        if (isFocus)
        {
            if (FB.IsInitialized) {
                FB.ActivateApp();
            } else {
                FB.Init(() => {
                    FB.ActivateApp();
                });
            }

        isPause = false;
        isFocus = false;
        }
        if (isPause)
        {
            isFocus = true;
        }
    }

    /// <summary>
    /// Runs every frame. It detects a long gap between frames and, after one, settles pending
    /// rewards and returns to the login scene. The flags it reads are set elsewhere on this object
    /// or in the settings DB.
    /// </summary>
    void Update()
    {
        // In debug mode GoTime counts down by frame time, so F_GetMyMem runs about once per
        // second.
        if (IfDebug)
        {
            GoTime = GoTime - Time.deltaTime;
            if (GoTime <= 0)
            {
                GoTime = 1f;
                F_GetMyMem();
            }
        }

        // Every frame that skips this branch resets m_TimeOutReloadGo, so 90 seconds can only pass
        // during a gap between frames. Example: app hidden for 120 s, and the first frame back
        // sees 120 > 90. A pending purchase blocks the reload but still resets the timer.
        if ((System.DateTime.Now.Subtract(m_TimeOutReloadGo).TotalSeconds)>90 && !m_ifBuyGoogle)
        {
             // A pending rate bonus is settled first: the rate flag is stored as "1", the
             // in-memory and stored bonus are cleared, and the rate result call is made.
             if (RateBonus != 0)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate!="1")
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
                        }

                        RateBonus = 0;
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                        Debuger.Log("F_GetRateUsResult260");
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult2();
                    }
             // While the DB manager reports a scene change in progress, the reload is skipped. The
             // timer below is still reset, so another 90-second gap is needed before the reload is
             // tried again.
             if (!ViewBase.m_ControlMgr.m_DBMgr.V_IfChangeing)
             {
                // Loaded resource packs are released before the scene is switched back to
                // UserLogin.
                ViewBase.m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                
                // A pending ad reward is settled once. The flag and the stored counts are cleared
                // before granting, so a later reload cannot grant it again.
                if (IfADBag)
                {
                    IfADBag = false;
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum=0;
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum=0;
                    if (IfAdDownCoins)
                    {
                        // F_GetADCoins2's first argument is false when the device has more
                        // installed apps or files than AppNum/AppFileNum recorded, true otherwise.
                        // The third mirrors V_AppIfNotEnough == 1. Example: AppNum 40, GetAppNum()
                        // 41 gives false.
                        if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,string.Empty,true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,string.Empty,false);
                            }
                        }
                        else
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true,string.Empty,true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true,string.Empty,false);
                            }
                        }
                    }
                    else
                    {
                        // Without the coin alert, the reward is still granted with false. The
                        // tracked event names first record the context (not-enough or scene), then
                        // whether the device counts grew.
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_One_NoAlert_NotEn", "AD", "AD", 1);
                             if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                                {
                                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_NotEn", "AD", "AD", 1);
                                }
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_One_NoAlert_Scence", "AD", "AD", 1);
                            if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                                {
                                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_Scence", "AD", "AD", 1);
                                }
                        }
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,string.Empty,false);
                    }

                }
                // A pending package reward is cleared, then granted only when the package named by
                // GoogleNum is installed. Off Android F_IsAppInstalled is false, so nothing is
                // granted there.
                if (IfGoogleBag)
                {
                    IfGoogleBag = false;
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum= string.Empty;
                    if (F_IsAppInstalled(GoogleNum))
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleBag(GoogleFileNum);
                    }
                }
                
                 // After the rewards are settled, the game returns to the login scene with no
                 // mission queued and the novice tips flag set to 1.
                 ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin");
                ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;
                 ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
                
                
        }
            m_TimeOutReloadGo = System.DateTime.Now;
        }
        else
        {
             m_TimeOutReloadGo = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Android工具类实例
    /// </summary>
    private AndroidJavaClass findJavaNewClass
    {
        // Creates the Java class handle on first access and reuses it afterwards; the class name
        // must already be loaded from the string table.
        get
        {
            if (m_NewJaveObj == null)
            {
                m_NewJaveObj = new AndroidJavaClass(AndroidGNewClass);
                if (m_NewJaveObj == null)
                {
                    throw new MissingReferenceException(string.Format(
                            "BelravexSlotUtils failed to load {0} class",
                            AndroidGNewClass));
                }
            }
            return m_NewJaveObj;
        }
    }


    /// <summary>
    /// Android统计类实例
    /// </summary>
    private AndroidJavaClass findJavaGoogleAnalyClass
    {
        // Same lazy caching for the analytics class; every tracking method on Android reaches Java
        // through this getter.
        get
        {
            if (m_javaGoogleAnaly == null)
            {
                m_javaGoogleAnaly = new AndroidJavaClass(AndroidGoogleAnalyClass);
                
                if (m_javaGoogleAnaly == null)
                {
                    throw new MissingReferenceException(string.Format(
                            "BelravexSlotUtils failed to load {0} class",
                            AndroidGoogleAnalyClass));
                }
            }
            return m_javaGoogleAnaly;
        }
    }

    /// <summary>
    /// Android工具类实例
    /// </summary>
    private AndroidJavaClass findJavaClass
    {
        // Shared lazy handle for the utility Java class used by the UUID, e-mail, notification, ad
        // and device-count calls.
        get
        {
            if (m_javaC == null)
            {
                m_javaC = new AndroidJavaClass(AndroidSlotUitlsClass);
                if (m_javaC == null)
                {
                    throw new MissingReferenceException(string.Format(
                            "BelravexSlotUtils failed to load {0} class",
                            AndroidSlotUitlsClass));
                }
            }
            return m_javaC;
        }
    }
    /// <summary>
    /// Android支付类
    /// </summary>
    private AndroidJavaObject findJavaBillingClass
    {
        // Creates the billing object with the public key and the string "DataMgr" only if none
        // exists yet. An instance made by F_InitShopItem is therefore kept and reused.
        get
        {
            if (m_PayJaveObj == null)
            {
                m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass,m_PublicKey,"DataMgr");
            }
            return m_PayJaveObj;
        }
    }
    /// <summary>
    /// Settles rewards recorded in the settings DB: a pending rate bonus, an ad reward with stored
    /// counts, a package reward and an ad reward without alert. Each part clears its stored marker,
    /// so a recorded value is handled once.
    /// </summary>
    public void CheckAppNum()
    {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus != string.Empty)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate!="1")
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
                        }

                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                        Debuger.Log("F_GetRateUsResult2kill");
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult2();
                    }
                    // A V_AppNum of 0 means no ad reward is recorded.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum != 0)
                    {
                        Debuger.Log("V_AppNum:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum + "GetAppNum():" + GetAppNum()+ "V_AppNumType:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType);
                        // The counts compared here come from the settings DB, not from
                        // AppNum/AppFileNum. Growth passes false with V_AppNumType, or an empty
                        // type when none is stored; no growth passes true. Example: stored 40
                        // apps, device 42 gives false.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum < GetAppNum() || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum < F_GetInternalFiles())
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType != string.Empty)
                            {
                                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                                {
                                    ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType,true);
                                }
                                else
                                {
                                    ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType,false);
                                }
                                    
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,string.Empty,false);
                            }
                            Debuger.Log("F_GetADCoins2");
                        }
                        else
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true,string.Empty,true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true,string.Empty,false);
                            }
                            Debuger.Log("F_GetADCoins2-True");
                        }
                        // The counts are zeroed only after the grant call, so an exception thrown
                        // inside F_GetADCoins2 leaves them recorded for the next call.
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
                    }
                    // The package reward is granted only if the package is installed, but the
                    // stored package name and value are cleared either way.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum != string.Empty)
                    {
                            Debuger.Log("V_AppNum:" + ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum + "GetAppNum():" + GetAppNum());
                            if (F_IsAppInstalled(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum))
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleBag(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum);
                            }
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = string.Empty;
                    }

                    // V_NoAlertCoins treats the string "1" as set and is reset to "0" before
                    // tracking. The growth test here uses this object's AppNum/AppFileNum fields,
                    // not the stored counts.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins == "1")
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                         if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1)
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_NoAlert_NotEn", "AD", "AD", 1);
                             if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                                {
                                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_NotEn", "AD", "AD", 1);
                                }
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_NoAlert_Scence", "AD", "AD", 1);
                            if (AppNum < GetAppNum() || AppFileNum < F_GetInternalFiles())
                                {
                                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_Scence", "AD", "AD", 1);
                                }
                        }
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(false,string.Empty,false);
                    }
    }

    /// <summary>
    /// 玩家主动打开商城进行购买
    /// </summary>
    public void F_GooglePlayPay()
    {
        // The alert return value is preset to forgo before the shop alert opens; then the shop
        // click is tracked.
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);

        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop,"0");
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1);
    }

    /// <summary>
    /// 打开更新链接
    /// </summary>
    public void F_GotoNewPlayLike()
    {
        // Opens whatever m_UpdateUrl holds; it stays empty unless a version reply carried a newurl
        // attribute.
        Application.OpenURL(m_UpdateUrl);
    }

    //支付相关
    /// <summary>
    /// 初始化支付信息
    /// </summary>
    /// <param name="BuyId"></param>
    public void F_InitShopItem(string BuyId)
    {
         // On Android, logs a checkout event and replaces the billing object with one that also
         // receives BuyId. Later calls through findJavaBillingClass use this new instance.
         if (Application.platform == RuntimePlatform.Android)
        {
            //传递参数给Android端
            //实例化支付类
            FB.AppEvents.LogEvent("inittial_checkout");
            m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass, m_PublicKey, "DataMgr", BuyId);
            if (m_PayJaveObj == null)
            {
                Debug.LogError("初始化支付信息出错！");
            }
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="pid"></param>
    public  void F_BuyItem(string pid,int reqCode=1,string payload="",int type=0)
    {
        // Sets the pending-purchase flag before the Java purchase call, so Update will not reload
        // while the store is in front. pid and type are stored for the callback, and reqCode is
        // sent as text. Off Android nothing is set or sent.
        if (Application.platform == RuntimePlatform.Android)
        {
                m_ifBuyGoogle = true;
            findJavaBillingClass.Call("purchase",pid,reqCode.ToString(),payload);
            m_NowPidId =  pid;
            m_DescType=type;

        }
    }

    public  void F_BuyItemUnSuccess( string pid,string sign)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
             GetEventTrack("before_buy", "GoogleBUY", "GoogleBUY", 1);
            // Asks the billing object to consume the in-app item with its signature, tracked as
            // before_buy.
            findJavaBillingClass.Call("consume","inapp",pid,sign);
        }
    }

    /// <summary>
    /// 购买会话回调
    /// </summary>
    /// <param name="msg"></param>
    private  void BuyItemInfo_CallBack(string msg)
    {
        // The reply resets the reload timer and clears the pending flag before any parsing, so
        // even a malformed reply re-enables Update's reload.
        m_TimeOutReloadGo = System.DateTime.Now;
        m_ifBuyGoogle = false;
        try
        {
            GetEventTrack("send_unity_success",   "GoogleBUY", "GoogleBUY", 1);
            // msg must be a JSON object with ret, desc and sign, plus msg on failure. ret is
            // compared as the text "true", so any other value counts as a failed purchase.
            JsonData JsonDataBuy = JsonMapper.ToObject(msg);
            string ret = JsonDataBuy["ret"].ToString();
            if (ret=="true")
            {
                System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
                parameters["purchase_Pid"]=m_NowPidId;
                FB.AppEvents.LogEvent ("purchase",1.0f,parameters);
                GetEventTrack("after_buy_success",   "GoogleBUY", "GoogleBUY", 1);
                string desc = JsonDataBuy["desc"].ToString();
                string sign = JsonDataBuy["sign"].ToString();
                // The stored product id picks the routine in order: the day-pay bonus pid, then
                // PigPid, then the race turntable pid when race end info exists. Anything else
                // goes to the general shop check with the stored type.
                if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2)
                {
                    //检测新手礼包
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel(m_NowPidId, desc, sign);
                }
                else
                {
                    if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid)
                    {
                        //检测小猪礼包
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig(m_NowPidId, desc, sign);
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo!=null
                           &&m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)
                        {
                            Debug.Log("PayTurntablePid");
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace(m_NowPidId, desc, sign);
                        }
                        else
                        {
                            Debug.Log("PayShop");
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess(m_NowPidId, desc, sign,m_DescType);
                        }

                    }
                }
            }
            else
            {
                // The failure path mirrors the success routing with the *False routines. Only the
                // general shop case also raises CheckPay and shows the ShopPayEnd alert with
                // "false".
                System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
                parameters["purchase_Pid"]=m_NowPidId;
                FB.AppEvents.LogEvent ("purchase_cancle",1.0f,parameters);
                GetEventTrack("after_buy_faild",   "GoogleBUY", "GoogleBUY", 1);
                string desc = JsonDataBuy["desc"].ToString();
                string sign = JsonDataBuy["sign"].ToString();
                string msgProblem = JsonDataBuy["msg"].ToString();
                if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2)
                {
                    //检测新手礼包
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheelFalse(m_NowPidId, desc, sign,msgProblem);
                }
                else
                {
                    if (m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid)
                    {
                        //检测小猪礼包
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPigFalse(m_NowPidId, desc, sign,msgProblem);
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo!=null
                            &&m_NowPidId == ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRaceFalse(m_NowPidId, desc, sign,msgProblem);
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyFalse(m_NowPidId, desc, sign,msgProblem);
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
                        }
                    
                    
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An exception during parsing or routing is logged and tracked as error_buy_callBack,
            // and the remaining routing does not run.
            Debuger.Log("Buy_error" + ex.Message);
            GetExceptionTrack("error_buy_callBack",false);
        }
    }

    public void F_GetTotalMem()
    {
    }

    public void F_GetAvailMem()
    {
    }

    public void F_GetMyMem()
    {
    }

        /// <summary>
        /// 获得UUID
        /// </summary>
        /// <returns></returns>
        public string F_GetUUID()
        {
            // On Android the id is built once as m_CheckVerId + "_" + the Java UUID and then
            // cached; elsewhere a fixed id is returned. Example: check id 21345 and UUID abc give
            // "21345_abc".
            if (Application.platform == RuntimePlatform.Android)
            {
                if (m_UUID == string.Empty)
                {
                    m_UUID = this.m_CheckVerId + "_" + this.findJavaClass.CallStatic<string>("getUUID");
                }
                Debuger.Log("获得uuid为：" + this.m_UUID);
                return this.m_UUID;
            }
            return "400_ffffffff-c38d-beb4-0033-c5870033c590";
        }

        /// <summary>
        /// 打开google商店并评价
        /// </summary>
        public void F_GotoGolgleShop(string GooglePlay)
        {
            Application.OpenURL(GooglePlay);
        }

        /// <summary>
        /// 打开google评价
        /// </summary>
        public void F_GotoPlayLike()
        {
            Application.OpenURL(m_GooglePlayAdd);
        }

        /// <summary>
        /// 打开FB 首页
        /// </summary>
        public void F_GotoFBHome()
        {
            Application.OpenURL(m_FBHomeAdd);
        }

        /// <summary>
        /// 发送邮件到指定邮箱
        /// </summary>
        public void F_SendEmail()
        {
            // The body template from the string table is formatted with the user id, game version
            // and check id as arguments 0 to 2. When V_UserId is "0", the settings DB's
            // V_UsedUserId fills argument 0.
            string sendContent = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30019);
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId=="0")
            {
                sendContent = string.Format(sendContent, ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, m_gameVer,m_CheckVerId);
            }
            else
            {
                sendContent = string.Format(sendContent, ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_gameVer,m_CheckVerId);
            }
            string subJect = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30020);

            // The subject gets seven arguments: game name, check id, a nickname, level, settings
            // version, game version and platform. The nickname is the player's own after a
            // Facebook login, else the stored Facebook nickname unless it is "0", else the
            // player's own.
            if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
            {
                subJect = string.Format(subJect
                    , this.m_GameName
                    , this.m_CheckVerId
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                                        , m_gameVerSetting
                                        , m_gameVer
                                        , m_gamePlatform);
            }
            else
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName!="0")
                {
                    subJect = string.Format(subJect
                    , this.m_GameName
                    , this.m_CheckVerId
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                                        , m_gameVerSetting
                                        , m_gameVer
                                        , m_gamePlatform);
                }
                else
                {
                     subJect = string.Format(subJect
                    , this.m_GameName
                    , this.m_CheckVerId
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName
                                        , ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                                        , m_gameVerSetting
                                        , m_gameVer
                                        , m_gamePlatform);
                }
            }

            // The Java helper sends the mail. Off Android the strings are still built but nothing
            // is sent.
            if (Application.platform == RuntimePlatform.Android)
            {
                findJavaClass.CallStatic("SendEmail", m_EmailAdd, subJect, sendContent);
            }
        }
        /// <summary>
        /// 打开客服页面
        /// </summary>
        public void F_SupportUser()
        {
            Application.OpenURL("http://support.example");
        }
        /// <summary>
        /// 打开FB点赞页面
        /// </summary>
        public void F_LikeUs()
        {
            Application.OpenURL(m_FBLikeAdd);
        }
        //本地通知
        public void F_LocalGcm(int time)
        {
            // Schedules through the Java getClaimAlarm method, on Android only.
            if (Application.platform == RuntimePlatform.Android)
            {
                findJavaClass.CallStatic("getClaimAlarm", time);
            }
        }
        public void F_InitGcm(string UserId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Registers with the Java push method using m_serverUrl, so it needs a version
                // reply to have set that URL first, as NewVersion_CallBack does.
                findJavaClass.CallStatic("GcmMethod", UserId, m_serverUrl,m_CheckVerId);
            }
        }
        public bool F_GetGcmState()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                int value = 0;

                // Java returns an int, and only 1 counts as enabled; any other value, or a
                // non-Android platform, gives false.
                value = findJavaClass.CallStatic<int>("getGcmOpenStatus");

                if (value == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        public void F_SetGcmState(bool isOpen)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                int value = 0;

                // Encodes the bool as 1 or 0, matching what F_GetGcmState reads back.
                if (isOpen)
                {
                    value = 1;
                }

                findJavaClass.CallStatic("setGcmOpenStatus", value);
            }
        }
        public void F_FBInvitFriendDefault()
        {
            // Both texts are string-table templates formatted with entry 50001, the same entry
            // Start loads into m_GameName.
            string message = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40009),ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//快来玩我们的游戏吧
            string title =  string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40010),ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//邀请您玩" + m_GameName

            // The filter list holds one literal entry. recepientInput is an empty local, so
            // maxRecipients stays null, and excludedIds is empty, so the fourth argument is null.
            List<object> filters = new List<object>() { "None (default)" };

            string data = "{}";
            string excludedIds = string.Empty;
            string recepientInput = string.Empty;
            int? maxRecipients = null;
            if (recepientInput != string.Empty)
            {
                try
                {
                    maxRecipients = int.Parse(recepientInput);
                }
                catch (Exception ex)
                {
                    Debug.LogError("上限数目出错：" + ex.Message);
                }
            }

            string[] to = excludedIds == string.Empty ? null : excludedIds.Split(',');
            FB.AppRequest(
                title,
                null,
                filters,
                to,
                maxRecipients,
                data,
                message,
                InvitFriend_Callback
                );
        }
        public void F_FBInvitFriend(string[] FBIDInvite = null)
        {
            string message = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40009),ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//快来玩我们的游戏吧

            string title =  string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(40010),ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001));//邀请您玩" + m_GameName

            // Same as the default invite, but filtered to app_non_users and passing FBIDInvite,
            // null by default, as the recipient argument.
            List<object> filters = new List<object>() { "app_non_users" };

            string data = "{}";
            string excludedIds = string.Empty;
            string recepientInput = string.Empty;
            int? maxRecipients = null;
            if (recepientInput != string.Empty)
            {
                try
                {
                    maxRecipients = int.Parse(recepientInput);
                }
                catch (Exception ex)
                {
                    Debug.LogError("上限数目出错：" + ex.Message);
                }
            }

            string[] to = excludedIds == string.Empty ? null : excludedIds.Split(',');
            FB.AppRequest(
                title,
                FBIDInvite,
                filters,
                to,
                maxRecipients,
                data,
                message,
                InvitFriend_Callback
                );
        }

        /// <summary>
        /// 点击邀请好友对话框的“提交”后的回掉
        /// </summary>
        /// <param name="result"></param>
        void InvitFriend_Callback(FBResult result)
        {
            // A dialog error only logs. A reply without a request id or without recipients raises
            // InviteSuccessNotOk instead of contacting the friend DB.
            if (result.Error != null)
            {
                Debug.LogError("邀请好友出错：" + result.Error);
            }
            else
            {
                Debug.LogWarning("选择好友成功：" + result.Text);

                string requestId = string.Empty;//邀请请求ID
                string MsgToWho = string.Empty;//选取受邀请者的ID
                string Ids="";//受邀请者FBIDs
                List<object> fbIds;
                // result.Text is parsed with MiniJSON as a JSON object; the request id and the to
                // list are read from it.
                var dictionary = (Dictionary<string, object>)Json.Deserialize(result.Text);


                if (dictionary.ContainsKey("request"))
                {
                    requestId = (string)dictionary["request"];
                }
                else
                {
                    //邀请好友失败
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk);
                    return;
                }

                if (dictionary.ContainsKey("to"))
                {
                    fbIds = (List<object>)dictionary["to"];
                    bool isFirst = true;
                    // isFirst puts a comma before every id except the first. Example: request r1
                    // with to [a, b] gives MsgToWho "r1_a,r1_b" and Ids "a,b"; only Ids is sent
                    // on, and MsgToWho is just logged.
                    for (int i = 0; i < fbIds.Count; i++)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            MsgToWho += ",";
                            Ids += ",";
                        }

                        MsgToWho += (requestId + "_" + (string)fbIds[i]);
                        Ids +=(string)fbIds[i];
                    }
                    Debug.Log("收到好友信息" + MsgToWho);
                    Debug.Log("收到invitFriend好友信息" + Ids);
                    // An empty to list leaves Ids empty, which is reported as a failed invite.
                    if (Ids!=string.Empty)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_FBInviteFriend(Ids);
                    }
                    else
                    {
                        //邀请好友失败
                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk);
                    }
                }
                else
                {
                    //邀请好友失败
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk);
                }
            }
        }

        public void F_FBSendGift()
        {
            // Opens a request to app_users with title and message from the string table;
            // SendGift_Callback handles the reply.
            FB.AppRequest(string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(83000), ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(50001)), null, new List<object>() { "app_users" }, null, null, "{}", ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(83001), SendGift_Callback);
        }

        void SendGift_Callback(FBResult result)
        {
            if (result.Error != null)
            {
                Debug.LogError("送礼物出错：" + result.Error);
            }
            else
            {
                Debug.LogError("送礼物成功：" + result.Text);

                string msgToWho=string.Empty;

                List<object> fbIds;
                var dictionary = (Dictionary<string, object>)Json.Deserialize(result.Text);
                // Recipient ids are joined with commas as in the invite callback, e.g. [a, b, c]
                // gives "a,b,c". With no to key or an empty list, nothing is sent to the friend
                // DB.
                if (dictionary.ContainsKey("to"))
                {
                    fbIds = (List<object>)dictionary["to"];
                    bool isFirst = true;
                    for (int i = 0; i < fbIds.Count; i++)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            msgToWho += ",";
                        }

                        msgToWho += (string)fbIds[i];
                    }
                }

                if (msgToWho != string.Empty)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_SendFriendGift(msgToWho);
                }
            }
        }
        private  void Request_Send(string InfoTitle, string msg , string toWho)
        {
            // toWho is split at commas into the recipient array, e.g. "a,b" gives [a, b]; an empty
            // string only logs a warning.
            if (toWho!=string.Empty)
            {
                string[] ToIDs=toWho.Split(',');
                FB.AppRequest(msg,ToIDs,null,null,null,string.Empty,string.Empty,Send_CallBack);
            }
            else
            {
                Debug.LogWarning("玩家没有选择好友");
            }
        }
        
        void Send_CallBack(FBResult result)
        {
            // Only logs the outcome of a request sent by Request_Send.
            if (result.Error != null)
            {
                Debug.LogError("确认信息发送出错：" + result.Error);
            }
            else
            {
                Debug.LogError("确认信息发送成功：" + result.Text);
            }
        }

        public float V_GameVer
        {
            get
            {
                return m_gameVer;
            }
        }
        public float V_gameVerSetting
        {
            get
            {
                return m_gameVerSetting;
            }
        }
        /// <summary>
        /// The game id shown to other code is the check id, which a redirect reply can change.
        /// </summary>
        public string V_GameId
        {
            get
            {
                return m_CheckVerId;
            }
        }
        /// <summary>
        /// Filled only by an error reply to the version check, and cleared at the start of every
        /// reply.
        /// </summary>
        public string V_MaintainText
        {
            get
            {
                return m_maintainText;
            }
        }
        public string V_ManitainBtn
        {
            get
            {
                return m_manitainBtn;
            }
        }

        /// <summary>
        /// Tick stamps for timing tracks. Each start method stores DateTime.Now.Ticks, and the
        /// matching stop sends the difference and zeroes the stamp; m_StartTime is set once in
        /// Start.
        /// </summary>
        private long m_StartTime=0;
        private DateTime m_TimeOutReloadGo = new DateTime();
        public long m_StartTimeLoading = 0;
        public long m_StartTimeLelLoading = 0;
        public long m_StartTimeLelDownload = 0;

        /// <summary>
        /// Seconds left until the next debug memory poll in Update.
        /// </summary>
        private float GoTime=1;

        /// <summary>
        /// Start sets this when the check address is the test address. It is public, so the
        /// inspector can also set it before Start.
        /// </summary>
        public bool IfDebug=false;

        /// <summary>
        /// Set by other code for Update's reload path: IfADBag with IfAdDownCoins, AppNum and
        /// AppFileNum settle an ad reward, and IfGoogleBag settles a package reward.
        /// </summary>
        public bool IfADBag = false;
        public bool IFInitAd = false;
        public bool IfAdDownCoins = false;
        public int AppNum = 0;
        public int AppFileNum = 0;
        public bool IfGoogleBag = false;

         /// <summary>
         /// Any non-zero value makes the next reload in Update settle the rate bonus and zero it.
         /// </summary>
         public int RateBonus=0;

        /// <summary>
        /// Set to 1 when a version reply redirects to another server.
        /// </summary>
        public int IfNewServer = 0;

        /// <summary>
        /// Posts the player's ids, UUID, version, game id and Facebook account data to
        /// m_CheckVerAdd. The answer arrives as XML in NewVersion_CallBack, which may call this
        /// method again after a redirect.
        /// </summary>
        public void F_CheckNewVersion()
        {
            Debuger.Log("F_CheckNewVersion()()()");
            if (!m_IsCheckVer)
            { 
                NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(NewVersion_CallBack);
                Hashtable postInfos = new Hashtable();
                postInfos.Add("id",ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
                postInfos.Add("uuid",ViewBase.m_ControlMgr.m_PhoneHelper.F_GetUUID());
                // The version is sent with InvariantCulture so it always uses a dot, e.g. 1.2
                // becomes "1.2".
                postInfos.Add("v",m_gameVer.ToString(CultureInfo.InvariantCulture));
                postInfos.Add("gameId",ViewBase.m_ControlMgr.m_PhoneHelper.V_GameId);
                postInfos.Add("acc",ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName);
                // The Facebook state is sent as its integer value.
                postInfos.Add("accType",(int)ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState);
                postInfos.Add("aid",ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
                postInfos.Add("icon",ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
                postInfos.Add("dailyTask","true");
                postInfos.Add("signMega","true");
                Debuger.Log("m_CheckVerAdd");
                ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst(m_CheckVerAdd,postInfos,callback,true);
            }
            else
            {

                Debuger.Log("F_CheckNewVersion()()()false)");
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk);
            }
        }


        public void NewVersion_CallBack(string xml)
        {
            Debuger.Log("检查版本号内容返回"+xml);
            // A maintenance text is shown only for the reply that carried it.
            m_maintainText = m_manitainBtn = string.Empty;
            try
            {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities named in the
            // reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

           XmlNode node = xmlDoc.SelectSingleNode("root/redirct");
            if (node!=null)
            {
                    if (node.Attributes["server"]!=null)
                    {
                        IfNewServer=1;
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.LoadMissionInfo2();
                        m_CheckVerAdd = "http://" + node.Attributes["server"].Value + "/slot/loading";
                        m_CheckVerId = node.Attributes["gameid"].Value;
                        F_CheckNewVersion();
                        return;
                    }
            }

                // The main node is root/game, or root/error when no game node exists. An id
                // attribute on it marks an error or maintenance reply.
                node = xmlDoc.SelectSingleNode("root/game");
                if (node == null)
                {
                    node = xmlDoc.SelectSingleNode("root/error");
                }
            if (node!=null)
            {
                if (node.Attributes["id"] != null)
                {
                 Debuger.Log("F_CheckNewVersionF_CheckNewVersion");
                    int msgId = 0;
                    int.TryParse(node.Attributes["id"].Value, out msgId);

                    msgId = 99994;
                    // An error node must carry msg and btn; if either is missing, the code throws
                    // into the catch, which shows the alert without maintenance text.
                    m_maintainText = node.Attributes["msg"].Value;
                    m_manitainBtn = node.Attributes["btn"].Value;
                    // The errInfo alert receives this gameObject and the method name
                    // F_CheckNewVersion along with the message id.
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, msgId.ToString(), base.gameObject, "F_CheckNewVersion");
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start",false);
                    if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading")
                    {
                        m_CheckVerAdd = "http://203.0.113.2:8080/slot/loading";
                    }
                }
                else
                {
                    // A missing version attribute throws. An unparsable one leaves Ver at 0, which
                    // never exceeds the local version, so no update prompt follows.
                    float Ver = 0.0f;
                    float.TryParse(node.Attributes["version"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out Ver);

                    m_serverUrl = "http://" + node.Attributes["server"].Value + "/slot/";
                    if (node.Attributes["rate"] != null)
                    {
                        m_GooglePlayAdd = node.Attributes["rate"].Value;
                    }
                    m_FBHomeAdd = node.Attributes["fbapp"].Value;
                    m_FBLikeAdd = node.Attributes["fbfans"].Value;
                    if (node.Attributes["release"] != null)
                    {
                        // The reply encodes line breaks as the two characters backslash and n;
                        // they are turned into real newlines.
                        m_UpdateMsg = node.Attributes["release"].Value.Replace(@"\n", "\n");
                    }
                    if (node.Attributes["newurl"] != null)
                    {
                        m_UpdateUrl = node.Attributes["newurl"].Value;
                    }
                    if(node.Attributes["theme"]!=null)
                    {
                    m_Theme = int.Parse(node.Attributes["theme"].Value);
                    }
                    else
                    {
                        m_Theme=0;
                    }

                    if(node.Attributes["guide"]!=null)
                    {
                        if(int.Parse(node.Attributes["guide"].Value) == 1)
                    {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips=1;
                    }
                        else
                        {
                             ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips=1;
                        }
                    }
                    if (node.Attributes["desc"]!=null)
                    {
                         m_Desc = node.Attributes["desc"].Value;
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveWel(m_Desc);
                    }

                    // WebHelper receives the new base URL before the section parsers run, so later
                    // requests go to the server named in this reply.
                    ViewBase.m_ControlMgr.m_WebHelper.V_WebUrl = m_serverUrl;


                    // A newer server version opens the update prompt instead of raising
                    // CheckVerOk, and the data below is still parsed. Example: reply 1.3 with
                    // local 1.2 gives the prompt; equal versions give CheckVerOk.
                    if (Ver > m_gameVer)
                    {
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NewVersionUpdate, "0");
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk);
                    }
                    // The account and player nodes both go to UserInfo_CallBack; when both exist,
                    // the player node is applied last.
                    node = xmlDoc.SelectSingleNode("root/account");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(node.OuterXml);
                    }
                    node = xmlDoc.SelectSingleNode("root/player");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(node.OuterXml);
                    }

                    Debuger.Log("解析关卡");
                    // The parsers called with xml take the whole reply; the others below get only
                    // their node's OuterXml and are skipped when the node is missing.
                    ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml,false);
                    Debuger.Log("商城信息");
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopInfo_CallBack(xml);
                    Debuger.Log("钻石商城信息");
                    node = xmlDoc.SelectSingleNode("root/diams");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(node.OuterXml);
                    }
                    //PropInfo
                    XmlNodeList mallNodes = xmlDoc.SelectNodes("root/mall");
                    // Every mall node is passed in document order, and V_IfShopProp is set only
                    // when at least one exists.
                    if (mallNodes.Count > 0 && mallNodes != null)
                    {
                        for(int i=0;i<mallNodes.Count;i++)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(mallNodes[i].OuterXml);
                        }
                        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_IfShopProp = true;
                    }
                    Debuger.Log("首冲信息");
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);
                    Debuger.Log("活动信息");
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.PreferentialInfo_CallBack(xml);
                    Debuger.Log("签到信息");
                    node = xmlDoc.SelectSingleNode("root/playersignin");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.DayBonusNew_CallBack(node.OuterXml);
                    }

                    Debuger.Log("新闻信息");
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.newInfo_CallBack(xml);
                    Debuger.Log("vip信息");
                    node = xmlDoc.SelectSingleNode("root/vip");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(node.OuterXml);
                    }

                     Debuger.Log("开始游戏的奖励（归类于背包）");
                    node = xmlDoc.SelectSingleNode("root/win");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.StartGameBagInfo_CallBack(node.OuterXml);
                    }

                    Debuger.Log("解析基金信息");
                    node = xmlDoc.SelectSingleNode("root/fund");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.FundInfo_CallBack(node.OuterXml,false);
                    }
                    Debuger.Log("解析会员卡信息");
                     node = xmlDoc.SelectSingleNode("root/cards");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.CardInfo_CallBack(node.OuterXml,false,false);
                    }
                    Debuger.Log("解析道具信息");
                    node = xmlDoc.SelectSingleNode("root/props");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.PropsInfo_CallBack(node.OuterXml);
                    }
                     Debuger.Log("解析新手礼包");
                    node = xmlDoc.SelectSingleNode("root/gift");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Novice_CallBack(node.OuterXml);
                    }

                    Debuger.Log("解析等级开启");
                    node = xmlDoc.SelectSingleNode("root/ctrls");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(node.OuterXml,true);
                    }
                    Debuger.Log("解析宣传框");
                    node = xmlDoc.SelectSingleNode("root/propagandas");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.Propaganda_CallBack(node.OuterXml);
                    }

                    // Without a task node, DailyBar_CallBack still runs, with an empty string.
                    node = xmlDoc.SelectSingleNode("root/task");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.DailyBarFirst(node.OuterXml);
                    }
                    else
                    {
                         ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.DailyBar_CallBack(string.Empty);
                    }
                    node = xmlDoc.SelectSingleNode("root/signMega");
                    if (node != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.DailyTruetable(node.OuterXml);
                    }

                    //初始化gcm服务器
                    ViewBase.m_ControlMgr.m_PhoneHelper.F_InitGcm(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
                        // Push registration and sign-in tracking both use the last used user id
                        // from the settings DB.
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetUserSignIn(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, "user_login", "user_login");

                    // The tutorial step is tracked once: V_TestSttep2 is cleared after sending,
                    // labelled Tutorial at level 1 and Tutorial_Old above it. Level 0 or below
                    // sends nothing.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo=="0"&&ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2=false;
                            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial", 1);
                        }
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo=="0"&&ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
                            {
                                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2=false;
                                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial_Old", 1);
                            }
                        }

                    }
                    //更新新手统一状态
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips==0
                        &&ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3==0)
                    {
                        // The flag is set before tracking, so 3_SecondServer is sent at most once
                        // while the stored flag keeps its value.
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3=1;
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("3_SecondServer","TutorialStepNew","TutorialNew",1);
                    }
                    
                }
                // LoadConnectSuccess is tracked whenever a game or error node was found, including
                // the error path.
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSuccess", "LoadConnect", "LoadConnect", 1);
            }
            else
            {
                    // With neither a game nor an error node, the same errInfo alert and failure
                    // tracking run as for an error reply, but without maintenance text.
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, 99994.ToString(), base.gameObject, "F_CheckNewVersion");
                   ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start",false);
                    if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading")
                    {
                        m_CheckVerAdd = "http://203.0.113.2:8080/slot/loading";
                    }
            }
            }
            catch (Exception ex)
            {
                    // Any exception while handling the reply shows the generic error alert and
                    // tracks the exception message as the event category.
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, 99994.ToString(), base.gameObject, "F_CheckNewVersion");
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(ex.Message, "PhoneHelpBug", "LoadErr", 1);
            }
        }

        //判断设备剩余空间
        public long F_GetCanUseSpace()
        {
            // Returns the same fixed value on every platform; no device query is made.
            long canUsedSize = 0;
            if (Application.platform == RuntimePlatform.Android)
            {
                canUsedSize = 31457280;
            }
            else
            {
                canUsedSize = 31457280;
            }

            return canUsedSize;
        }

        /// <summary>
        /// 统计游戏时长
        /// </summary>
         public void GetTimingTrackQuit()
         {
             // Session length since Start in ticks; GetTimingTrack converts it to milliseconds.
             GetTimingTrack("game_time", System.DateTime.Now.Ticks - m_StartTime, "play game time", "time");
         }

        /// <summary>
        /// 开始统计首次加载时间
        /// </summary>
         public void GetTimingTrackLoadingStart()
         {
             m_StartTimeLoading = System.DateTime.Now.Ticks;
         }
        /// <summary>
        /// 统计首次加载时间
        /// </summary>
         public void GetTimingTrackLoading()
        {
            // Sends the ticks since the matching start call, then zeroes the stamp. Called without
            // a start, it measures from tick 0.
            GetTimingTrack("first_loading", System.DateTime.Now.Ticks - m_StartTimeLoading, "first loading", "time");
             m_StartTimeLoading = 0;
        }

        /// <summary>
        /// 开始统计关卡加载时间
        /// </summary>
         public void GetTimingTrackLelLoadingStart()
         {
             m_StartTimeLelLoading= System.DateTime.Now.Ticks;
         }
        /// <summary>
        /// 统计关卡加载时间
        /// </summary>
        public void GetTimingTrackLelLoading()
        {
            GetTimingTrack("level_loading", System.DateTime.Now.Ticks - m_StartTimeLelLoading, "level loading", "times");
            m_StartTimeLelLoading = 0;
        }


        /// <summary>
        /// 开始统计关卡下载时间
        /// </summary>
        public void GetTimingTrackLelDownloadStart()
        {
            m_StartTimeLelDownload = System.DateTime.Now.Ticks;
        }
        /// <summary>
        /// 统计关卡下载时间
        /// </summary>
        public void GetTimingTrackLelDownload()
        {
            GetTimingTrack("level_download", System.DateTime.Now.Ticks - m_StartTimeLelDownload, "level download", "timess");
            m_StartTimeLelDownload = 0;
        }

            /// <summary>
            /// 统计严重异常信息
            /// </summary>
            /// <param name="description">异常描述</param>
            /// <param name="fatal">是否导致APP崩溃</param>
            public void GetExceptionTrack(string description, bool fatal)
            {
                // Exception reports reach the Java analytics class only on Android.
                if (Application.platform == RuntimePlatform.Android)
                {
                    findJavaGoogleAnalyClass.CallStatic("getExceptionTrack", description, fatal);
                }
            }
            
            /// <summary>
            /// 统计社交行为
            /// </summary>
            /// <param name="network">社交网站比如FB</param>
            /// <param name="action">动作比如邀请</param>
            /// <param name="target">目标比如好友</param>
            public void GetSocialTrack(string network, string action, string target)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    findJavaGoogleAnalyClass.CallStatic("getSocialTrack", network, action, target);
                }
            }

            /// <summary>
            /// 用户登录设备触发
            /// </summary>
            /// <param name="userId">用户ID</param>
            /// <param name="category">归类</param>
            /// <param name="action">动作</param>
            public void GetUserSignIn(string userId, string category, string action)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    findJavaGoogleAnalyClass.CallStatic("getUserSignIn", userId, category, action);
                }
            }

            /// <summary>
            /// 时间统计
            /// </summary>
            /// <param name="category">归类</param>
            /// <param name="timingInterval">时间</param>
            /// <param name="variable">动作</param>
            /// <param name="timingLabel">标签</param>
            public void GetTimingTrack(string category, long timingInterval, string variable, string timingLabel)
            {
                // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds.
                // Example: 25,000,000 ticks (2.5 s) become 2500. The value is sent only on
                // Android.
                timingInterval = timingInterval / 10000;
                if (Application.platform == RuntimePlatform.Android)
                {
                    Debuger.Log("getTimingTrack:" + category + "_" + timingInterval);
                    findJavaGoogleAnalyClass.CallStatic("getTimingTrack", category, timingInterval, variable, timingLabel);
                }
            }

            public void GetEventTrackActiviesNum()
            {
            }
            public void GetEventTrackActiviesClickIndex(string index)
            {
                // Builds a per-activity action name, e.g. index 3 gives activies_click_3, before
                // GetEventTrack appends its suffixes.
                string action = "activies_click_" + index;
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(action, "CLICK", "ACTIVITIES", 1);
            }
            public void GetEventTrackActiviesShowIndex(string index)
            {
                string action = "activies_show_" + index;
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack(action, "SHOW", "ACTIVITIES", 1);
            }
            public void GetEventTrackActiviesClickNum()
            {
            }


            /// <summary>
            /// 信息统计
            /// </summary>
            /// <param name="category">归类</param>
            /// <param name="action">动作</param>
            /// <param name="label">标签</param>
            /// <param name="value">数量</param>
            public void GetEventTrack(string category, string action, string label, long value)
            {
                // action gets _Test when the check address is the test address, then the game
                // version in default float formatting. Example: "AD" with version 1.2 gives
                // "AD1.2"; the decimal separator follows the device culture.
                if (m_CheckVerAdd=="http://203.0.113.2:8080/slot/loading")
                {
                    action=action+ "_Test";
                }
                action=action+ m_gameVer.ToString();
                Debuger.Log("新手统计:"+category+"是否老玩家:"+label);
                    if (Application.platform == RuntimePlatform.Android)
                        {
                            findJavaGoogleAnalyClass.CallStatic("getEventTrack", category, action, label, value);
                        }
            }

            /// <summary>
            /// 返回android系统 app数量
            /// </summary>
            /// <returns></returns>
            public int GetAppNum()
            {

                if (Application.platform == RuntimePlatform.Android)
                {
                    // Installed app count from Java. Off Android a fixed 10 is returned, so reward
                    // growth tests there compare against 10.
                    return findJavaClass.CallStatic<int>("getInstallAppNum");
                }
                return 10;
            }
            /// <summary>
            /// Only records network 0; the ad SDK itself is initialised in Start.
            /// </summary>
            public void InitUnity(string getid ,string zon)
            {
                    m_VideoAdNetwork = 0;
            }
            /// <summary>
            /// Records network 1 as the video path.
            /// </summary>
            public void InitVungle(string getid)
            {
                m_VideoAdNetwork = 1;
            }
            /// <summary>
            /// Records network 2 as the video path.
            /// </summary>
            public void InitApplovin()
            {
                    m_VideoAdNetwork = 2;
            }

        /// <summary>
        /// On Android, stores IfNotEnough for the later ad callbacks, reports whether the selected
        /// network has a video ready, and tracks the outcome. Ready events also say whether tip
        /// title and content are both set: from the settings DB when IfNotEnough, otherwise from
        /// the level DB.
        /// </summary>
        public bool CheckAd(bool IfNotEnough)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                      m_IfNotEnough=IfNotEnough;
                bool IfVideo=false;
                if (m_VideoAdNetwork==1)
                {
                    // Network 1 asks the Java helper whether an ad is playable.
                    IfVideo=findJavaClass.CallStatic<bool>("getVungleIsAdPlayable");
                    if (IfVideo)
                    {
                        if (IfNotEnough)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("Vungle_Play_Video_Yes_NotEn_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Vungle_Play_Video_Yes_NotEn_NoAlert", "AD", "AD", 1);
                        }
                        }
                        else{
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("Vungle_Play_Video_Yes_Scence_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Vungle_Play_Video_Yes_Scence_NoAlert", "AD", "AD", 1);
                        }
                        }
                    }
                    else
                    {
                        if (IfNotEnough)
                        {
                            GetEventTrack("Vungle_Play_Video_No_NotEn", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Vungle_Play_Video_No_Scence", "AD", "AD", 1);
                        }
                    }
                }
                else if (m_VideoAdNetwork==0)
                {
                    // Network 0 asks the ad SDK whether the zoneId placement is ready.
                    IfVideo=Advertisement.IsReady(zoneId);
                    if (IfVideo)
                    {
                        if (IfNotEnough)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("Unity_Play_Video_Yes_NotEn_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Unity_Play_Video_Yes_NotEn_NoAlert", "AD", "AD", 1);
                        }
                        }
                        else{
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("Unity_Play_Video_Yes_Scence_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Unity_Play_Video_Yes_Scence_NoAlert", "AD", "AD", 1);
                        }
                        }
                    }
                    else
                    {
                        if (IfNotEnough)
                        {
                            GetEventTrack("Unity_Play_Video_No_NotEn", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Unity_Play_Video_No_Scence", "AD", "AD", 1);
                        }
                    }
                }
                else if (m_VideoAdNetwork==2)
                {
                    if (IfVideo)
                    {
                        if (IfNotEnough)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("AppLovin_Play_Video_Yes_NotEn_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("AppLovin_Play_Video_Yes_NotEn_NoAlert", "AD", "AD", 1);
                        }
                        }
                        else{
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty
                        && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent != string.Empty)
                        {
                            GetEventTrack("AppLovin_Play_Video_Yes_Scence_Alert", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("AppLovin_Play_Video_Yes_Scence_NoAlert", "AD", "AD", 1);
                        }
                        }
                        
                    }
                    else
                    {
                        if (IfNotEnough)
                        {
                            GetEventTrack("AppLovin_Play_Video_No_NotEn", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("AppLovin_Play_Video_No_Scence", "AD", "AD", 1);
                        }
                    }
                }
                
                return IfVideo;
            }
            else
            {
                Debuger.Log("Video");
                // Off Android no network is queried and no video is reported.
                return false;
            }
        }
        /// <summary>
        /// Tracks the start under a name built from m_IfNotEnough (set by the last CheckAd) and
        /// IfAdDownCoins. Network 1 then plays through the Java helper, and network 0 through
        /// Advertisement.Show. Off Android nothing happens.
        /// </summary>
        public void StartADPlay()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (m_VideoAdNetwork==1)
                {
                    Debuger.Log("Vungle_Video_Start");
                    if (m_IfNotEnough)
                    {
                        GetEventTrack("Vungle_Play_Start_NotEn", "AD", "AD", 1);
                    }
                    else
                    {
                       if (IfAdDownCoins)
                       {
                        GetEventTrack("Vungle_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("Vungle_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                        
                    }
                    findJavaClass.CallStatic("getVunglePlayAd");
                }
                else if (m_VideoAdNetwork==0)
                {
                    Debuger.Log("Unity_Video_Start");
                    if (m_IfNotEnough)
                    {
                        GetEventTrack("Unity_Play_Start_NotEn", "AD", "AD", 1);
                    }
                    else
                    {
                       if (IfAdDownCoins)
                       {
                        GetEventTrack("Unity_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("Unity_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                        
                    }
                     // The outcome of the shown video comes back later through HandleShowResult.
                     var options = new ShowOptions { resultCallback = HandleShowResult };
    Advertisement.Show(zoneId, options);
                }else if (m_VideoAdNetwork==2)
                {
                    Debuger.Log("AppLovin_Video_Start");
                    if (m_IfNotEnough)
                    {
                        GetEventTrack("AppLovin_Play_Start_NotEn", "AD", "AD", 1);
                    }
                    else
                    {
                       if (IfAdDownCoins)
                       {
                        GetEventTrack("AppLovin_Play_Start_Scence_Alert", "AD", "AD", 1);
                    }
                    else
                    {
                        GetEventTrack("AppLovin_Play_Start_Scence_None", "AD", "AD", 1);
                    }
                        
                    }
                }
        }
        }
        
        private void HandleShowResult (ShowResult result)
    {
        // Only a finished video reports CLOSE_FINISHED to the control manager; skipped and failed
        // both take its error path with their own message.
        switch (result)
        {
        case ShowResult.Finished:
                GetEventTrack("Unity_Play_Success", "AD", "AD", 1);
                ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
            break;
        case ShowResult.Skipped:
            GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
                    ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video was skipped.");
            break;
        case ShowResult.Failed:
            GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
                    ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video failed to show.");
            break;
        }
	}
        
    /// <summary>
    /// Matches the event string by substring: a reward approval reports CLOSE_FINISHED, a failed
    /// rewarded load takes the error path, and a successful load does nothing.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        if(ev.Contains("REWARDAPPROVEDINFO"))
        {
            GetEventTrack("AppLovin_Play_Success", "AD", "AD", 1);
            // A rewarded video was successfully displayed and the user should receive the reward
            ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
        }
        else if(ev.Contains("LOADEDREWARDED"))
        {
            
        }
        else if(ev.Contains("LOADREWARDEDFAILED"))
        {
            GetEventTrack("Unity_Play_Faild", "AD", "AD", 1);
                    ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived("Video was LOADREWARDEDFAILED.");
        }}
        void onVideoView_CallBack()
        {
            Debug.Log("正在播放");
        }
        void onAdStart_CallBack()
        {
            Debug.Log("开始播放");
        }
        /// <summary>
        /// A completed network-1 ad reports CLOSE_FINISHED whatever IfClick holds; the event name
        /// follows m_IfNotEnough from the last CheckAd.
        /// </summary>
        void onAdEnd_CallBack(string IfClick)
        {
            if (m_IfNotEnough)
                        {
                            GetEventTrack("Vungle_Play_Success_NotEn", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Vungle_Play_Success_Scence", "AD", "AD", 1);
                        }

            Debug.Log("播放成功结束:"+IfClick);
            ViewBase.m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
        }
        void onAdPlayableChanged_CallBack(string isAdPlayable)
        {
            // Only the exact text "true" is logged as playable; any other value is logged as
            // false.
            if(isAdPlayable=="true")
             {
                Debug.Log("onAdPlayableChanged_CallBack,true");
             }
            else
            {
                Debug.Log("onAdPlayableChanged_CallBack,false");
            }
        }
        void onAdUnavailable_CallBack(string reason)
        {
            // A network-1 ad that cannot play is tracked, then its reason is passed to the control
            // manager's error path.
            if (m_IfNotEnough)
                        {
                            GetEventTrack("Vungle_Play_Faild_NotEn", "AD", "AD", 1);
                        }
                        else
                        {
                            GetEventTrack("Vungle_Play_Faild_Scence", "AD", "AD", 1);
                        }

                    ViewBase.m_ControlMgr.OnSPBrandEngageErrorReceived(reason);
        }

        /// <summary>
        /// This and the next two methods forward video requests to the control manager's StartAd,
        /// StartAdFirst and StartBrandEngage.
        /// </summary>
        public void F_MoneyNotEnoughVideoRequest()
        {
            ViewBase.m_ControlMgr.StartAd();
        }
        public void F_MoneyNotEnoughVideoFisrtRequest(bool IfNotEnough=false)
        {
            ViewBase.m_ControlMgr.StartAdFirst(IfNotEnough);
        }

        public void F_MoneyNotEnoughVideo()
        {
            ViewBase.m_ControlMgr.StartBrandEngage();
        }

        public void F_SendAppsFlyer(string PurchaseValue)
        {
        }

        public void F_SendChartboost(string sku, string Data, string token)
        {
        }
        /// <summary>
        /// 清除通知栏
        /// </summary>
        public void F_GcmCleam()
        {
            // Clears notifications through the Java helper, on Android only.
            if (Application.platform == RuntimePlatform.Android)
            {
                Debuger.Log("F_GcmCleamStart");
                findJavaClass.CallStatic("clearNf");
                Debuger.Log("F_GcmCleam");
            }
        }

        /// <summary>
        /// Off Android no query is made and the answer is false, so package rewards in Update and
        /// CheckAppNum are not granted there.
        /// </summary>
        public bool F_IsAppInstalled(string packageName)
        {
            Debuger.Log("Before F_IsAppInstalled");
            bool installed=false;
            if (Application.platform == RuntimePlatform.Android)
            {
                 installed=findJavaClass.CallStatic<bool>("isAppInstalled",packageName);
                 Debuger.Log("After F_IsAppInstalled");
            }
            return installed;
        }

        public int F_GetInternalFiles()
        {
            int FileNum=0;
            if (Application.platform == RuntimePlatform.Android)
            {
                 // Sum of the internal and external file counts from two Java calls; off Android
                 // it is 0. Example: 12 internal and 5 external give 17.
                 FileNum=findJavaClass.CallStatic<int>("getInternalFiles")+findJavaClass.CallStatic<int>("getExternalFiles");
            }
            return FileNum;
        }
}
