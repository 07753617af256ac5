/*
 * Runs the loading screen shown after login. A progress bar starts at 60% and creeps to 75%, where
 * it holds until the mission resource pack has loaded; new players are the only ones who need that
 * pack. It then picks a destination and fills to 100%. Start sends the base-data post, the
 * optional Facebook name-and-friends request and the pack download. Their callbacks only set
 * flags, which Update polls each frame to advance the bar. At 75% Update routes the player to the
 * Game scene, the Scence scene or a Facebook-login alert whose CloseFacebookLogin callback resumes
 * the fill. Once the bar is full and a destination is chosen, F_ChangeScenceEnd runs once.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class UserLoadingMgr : ViewBase, EventHandler
{
    public GameObject ViewObj;
    public GameObject LoadingAnim;
    public UISlider prog_Load;
    public UILabel LoadingNum;
    /// <summary>
    /// Count of Facebook name-and-friends replies; the middle stage is re-armed only when it is at
    /// least one.
    /// </summary>
    int m_complateNum;
    /// <summary>
    /// Set by the Facebook reply and consumed by the next Update, so the reply is handled on the
    /// main loop.
    /// </summary>
    bool m_NewInfoOk;
    bool m_IsFBLogin;
    bool m_IfStartPrecent;
    bool m_IfStartMiddle;
    /// <summary>
    /// Raises the middle fill rate from a tenth to a third of the bar per second. Together with
    /// m_IfLoadEnd it is required to leave the 75% hold. Update sets it on its first frame, while
    /// no routing decision exists.
    /// </summary>
    bool m_StartNext;
    bool m_IfChangeScence;
    /// <summary>
    /// True once the 75% routing decision is made. It keeps that decision from running twice and
    /// stops Update from re-setting m_StartNext and hiding LoadingAnim.
    /// </summary>
    bool m_CheckFacebookLogin;
    /// <summary>
    /// Ready flag for the mission pack: set at once when no pack is needed, otherwise by
    /// LoadResFinsh_CallBack. The bar holds at 75% until it is true.
    /// </summary>
    bool m_IfLoadEnd;
    /// <summary>
    /// Marks that a destination was chosen (scene change started or alert closed); together with a
    /// full bar it triggers the one-time finish step.
    /// </summary>
    bool m_IfLoadEnd2;

    List<string> m_DescList = new List<string>();
    /// <summary>
    /// Pack name looked up from string id 50014. It forms the download path and later finds the
    /// chapter whose slots the Game scene starts with.
    /// </summary>
    public string PackNameRes = string.Empty;

    void Start()
    {
        safeUseDB();

        // The label shows slider×100 rounded to no decimals, so 0.6 displays as 60.
        prog_Load.sliderValue = 0.6f;
        LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");

        CheckLoginStateLoading();

        string[] tick_Desc = m_ControlMgr.m_PhoneHelper.m_Desc.Split('|');
        for (int i = 0; i < tick_Desc.Length; i++)
        {
            m_DescList.Add(tick_Desc[i]);
        }

        // Only a player with NewNoviceTips 0 and the V_NewIfNoviceTips_000 step flag still 0
        // downloads the pack, into ms/<name>.assetbundle. For everyone else the pack counts as
        // loaded right away.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
        {
            PackNameRes = m_ControlMgr.m_DBMgr.F_GetStrById(50014);
            m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes).DownUrl, "ms/" + PackNameRes + ".assetbundle", PackNameRes, LoadResFinsh_CallBack);
        }
        else
        {
            m_IfLoadEnd = true;
        }
    }

    /// <summary>
    /// Stages run in order: middle (60–75%), percent (75–100%), then finish. Each block reads flags
    /// that the callbacks and earlier stages set.
    /// </summary>
    void Update()
    {
        if (m_IfStartMiddle)
        {
            // At a third per second the bar goes from 60% to 75% in about 0.45 s; the
            // tenth-per-second rate applies only before m_StartNext is set.
            if (prog_Load.sliderValue < 0.75f)
            {
                if (m_StartNext)
                {
                    prog_Load.sliderValue += Time.deltaTime / 3;
                }
                else
                {
                    prog_Load.sliderValue += Time.deltaTime / 10;
                }
            }
            else
            {
                // Clamping keeps a long frame from carrying the bar past 75% before the pack is
                // ready.
                prog_Load.sliderValue = 0.75f;
                // Leaving the hold needs both m_StartNext and the pack, so a slow download keeps
                // the bar at 75%.
                if (m_StartNext && m_IfLoadEnd)
                {
                    m_IfStartMiddle = false;
                    m_StartNext = false;
                    m_IfStartPrecent = true;
                }
            }
            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }
        if (m_IfStartPrecent)
        {
            // Routing runs once. Any of four conditions sends the player on: a Facebook account
            // state, NoviceTips 0, TestInfo "0" or NewNoviceTips 0. Otherwise the Facebook-login
            // alert is shown.
            if (!m_CheckFacebookLogin)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook
                || m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0
                || m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0"
                || m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0
                )
                {
                    m_CheckFacebookLogin = true;

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
                    {

                        // The step flag is set before branching, so this new-tutorial path is
                        // taken at most once.
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 = 1;
                        // A new-tutorial player above level 1 is saved as done with the tutorial
                        // and offered the Facebook login instead. The fill stops until the alert
                        // calls CloseFacebookLogin.
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                        {
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips = 1;
                            m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();

                            Debuger.Log("V_LevelCloseFacebookLogin");

                            m_IfStartPrecent = false;
                            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, gameObject, "CloseFacebookLogin", true);
                        }
                        else
                        {
                            //引导1去游戏场景
                            Debuger.Log("V_LevelGame");
                            // The chapter named by PackNameRes supplies the slots, so this path
                            // depends on the pack chosen in Start. It is the only path here that
                            // does not clear the loaded packs.
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes));
                            m_ControlMgr.m_DBMgr.F_ChangeScence("Game", true, true, false);
                            m_IfLoadEnd2 = true;
                        }
                    }
                    else
                    {
                        Debuger.Log("Scence");
                        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", true, true, false);
                        m_IfLoadEnd2 = true;
                    }
                }
                else
                {
                    // The bar was already clamped to 75% on entering this stage, so the alert
                    // appears on the first percent-stage frame.
                    if (prog_Load.sliderValue >= 0.75f)
                    {
                        m_CheckFacebookLogin = true;
                        m_IfStartPrecent = false;
                        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, gameObject, "CloseFacebookLogin", true);
                    }
                }
            }

            // Fill continues while the decision plays out: from 75% at a third per second the bar
            // is full after about 0.75 s, then clamped at 1.
            prog_Load.sliderValue += Time.deltaTime / 3;
            if (prog_Load.sliderValue >= 1)
            {
                prog_Load.sliderValue = 1;
            }
            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }
        else
        {
            // This runs only while the percent stage is off and no routing decision exists; it
            // speeds up the middle fill and hides LoadingAnim. After a decision, including while
            // the alert is open, nothing happens here.
            if (!m_CheckFacebookLogin)
            {
                m_StartNext = true;
                LoadingAnim.SetActive(false);
            }
        }

        // The finish step needs a full bar and a chosen destination. It runs once because
        // m_IfChangeScence is never reset in this class and m_IfLoadEnd2 is cleared.
        if (!m_IfChangeScence && prog_Load.sliderValue >= 1 && m_IfLoadEnd2)
        {
            m_IfLoadEnd2 = false;
            Debuger.Log("m_IfChangeScence 1");

            m_IfChangeScence = true;
            m_ControlMgr.m_ResHelper.F_CheckResFileNoWrite();
            m_ControlMgr.m_DBMgr.F_ChangeScenceEnd();
        }

        // Clearing m_IsFBLogin here means the middle stage is re-armed at most once, on the first
        // Facebook reply.
        if (m_NewInfoOk)
        {
            m_NewInfoOk = false;

            if (m_IsFBLogin && m_complateNum >= 1)
            {
                m_IsFBLogin = false;
                m_IfStartMiddle = true;
            }
        }
    }

    /// <summary>
    /// Mission pack download callback: sends the one-time 4_LoadMission event for new-tutorial
    /// players and releases the 75% hold.
    /// </summary>
    public void LoadResFinsh_CallBack(string xml)
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("4_LoadMission", "TutorialStepNew", "TutorialNew", 1);
        }
        m_IfLoadEnd = true;
    }
    /// <summary>
    /// Alert callback that resumes the percent fill and marks a destination as chosen, so the
    /// finish step runs once the bar is full. m_CheckFacebookLogin stays true, so routing is not
    /// repeated.
    /// </summary>
    void CloseFacebookLogin()
    {
        m_IfStartPrecent = true;
        m_IfLoadEnd2 = true;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, System.Object Parameter1, System.Object Parameter2)
    {
    }

    void CheckLoginStateLoading()
    {
        // Starts the first fill stage right away, before any server data arrives: the player's
        // data, and for a Facebook login its name and friends.
        m_IfStartMiddle = true;
        LoadingAllBaseInfo();
        // V_IsFbLogin is set true by the Facebook path of the login screen and false by its guest
        // path; only Facebook players request names and friends.
        m_IsFBLogin = m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin;
        if (m_IsFBLogin)
        {
            GetFBUserInfo();
        }

        // Each tutorial event here is guarded by a flag that is changed before the send, so it
        // fires once.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_D", "TutorialStep", "Tutorial", 1);
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("1_BeforeLogin", "TutorialStepNew", "TutorialNew", 1);
        }
    }

    void GetFBUserInfo()
    {
        Debug.Log("玩家fbID为：" + FB.UserId + "开始请求玩家昵称好友");
        m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend(NickNameAndFriend_CallBack);
    }

    void NickNameAndFriend_CallBack(string json)
    {
        m_NewInfoOk = true;
        m_complateNum++;
    }

    void LoadingAllBaseInfo()
    {
        Hashtable arguments = new Hashtable();
        arguments.Add("v", m_ControlMgr.m_PhoneHelper.V_GameVer);
        // The request carries only the game version under key v; the reply goes to
        // BaseInfo_CallBack.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getLoadingInfo", arguments, BaseInfo_CallBack, true);
        Debuger.Log("LoadingAllBaseInfo");
    }

    /// <summary>
    /// Parses the getLoadingInfo reply in a fixed order into the DB modules. Some handlers get the
    /// whole reply and pick their own nodes. Others get one node's OuterXml and are skipped when
    /// that node is absent.
    /// </summary>
    void BaseInfo_CallBack(string xml)
    {
        XmlDocument tick_XMLDoc = new XmlDocument();
        // LoadXml throws on a reply that is not well-formed XML, which ends this callback before
        // any data is stored.
        tick_XMLDoc.LoadXml(xml);

        //********************************************玩家信息************************************
        Debuger.Log("解析玩家信息");
        XmlNode tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/account");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(tick_XMLnode.OuterXml);
        }
        else
        {
            // No account came back (a failed request answers an empty root): the alert asks again.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, "99994", gameObject, "GetBaseInfoAgain");
            // Without an account nothing after this point is parsed, and push setup and sign-in
            // tracking are skipped too.
            return;
        }

        //玩家信息
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/player");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(tick_XMLnode.OuterXml);
        }
        //********************************************关卡************************************
        Debuger.Log("解析关卡");
        m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml);

        Debuger.Log("商城信息");
        m_ControlMgr.m_DBMgr.m_ShopDB.ShopInfo_CallBack(xml);
        //******************************钻石商城********************************
        Debuger.Log("钻石商城信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/diams");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(tick_XMLnode.OuterXml);
        }
        //******************************道具商城********************************
        XmlNodeList tick_propList = tick_XMLDoc.SelectNodes("root/mall");
        // Every root/mall element is handed over in document order; V_IfShopProp turns on only
        // when at least one arrived.
        if (tick_propList.Count > 0)
        {
            if (tick_propList != null)
            {
                for (int i = 0; i < tick_propList.Count; i++)
                {
                    m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(tick_propList[i].OuterXml);
                }

                m_ControlMgr.m_DBMgr.m_ShopDB.V_IfShopProp = true;
            }
        }
        //******************************优惠********************************
        Debuger.Log("活动信息");
        m_ControlMgr.m_DBMgr.m_SettingDB.PreferentialInfo_CallBack(xml);
        //******************************签到********************************
        Debuger.Log("签到信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/playersignin");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.DayBonusNew_CallBack(tick_XMLnode.OuterXml);
        }
        //******************消息************************************
        Debuger.Log("新闻信息");
        m_ControlMgr.m_DBMgr.m_SettingDB.newInfo_CallBack(xml);
        // vip
        Debuger.Log("vip信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/vip");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(tick_XMLnode.OuterXml);
        }

        //************************开始游戏的奖励（归类于背包）************************
        Debuger.Log("开始游戏的奖励（归类于背包）");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/win");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_BagDB.StartGameBagInfo_CallBack(tick_XMLnode.OuterXml);
        }
        //***********************开始游戏的基金信息*************************************
        Debuger.Log("解析基金信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/fund");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.FundInfo_CallBack(tick_XMLnode.OuterXml);
        }

        //***********************会员卡信息*************************************
        Debuger.Log("解析会员卡信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/cards");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.CardInfo_CallBack(tick_XMLnode.OuterXml);
        }

        //***********************开始游戏的道具信息*************************************
        Debuger.Log("解析道具信息");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/props");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.PropsInfo_CallBack(tick_XMLnode.OuterXml);
        }

        //***********************新手礼包*************************************
        Debuger.Log("解析新手礼包");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/gift");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.Novice_CallBack(tick_XMLnode.OuterXml);
        }

        //***********************等级开启*************************************
        Debuger.Log("解析等级开启");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/ctrls");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(tick_XMLnode.OuterXml, true);
        }

        //********************************活动配置表**************************
        Debuger.Log("解析宣传框");
        tick_XMLnode = tick_XMLDoc.SelectSingleNode("root/propagandas");
        if (tick_XMLnode != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.Propaganda_CallBack(tick_XMLnode.OuterXml);
        }
        //********************************推送**************************
        m_ControlMgr.m_PhoneHelper.F_InitGcm(m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);

        // Push setup and sign-in tracking both use V_UsedUserId as it stands after the nodes above
        // were handed over.
        m_ControlMgr.m_PhoneHelper.GetUserSignIn(m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, "user_login", "user_login");

        //*******************************************************测试2*******************************************************************
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
        {
            // Level 1 reports this one-shot step as Tutorial and higher levels as Tutorial_Old; a
            // level below 1 sends neither. V_Level is read after the account and player nodes were
            // handed over.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial", 1);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("1_UserLogin_N", "TutorialStep", "Tutorial_Old", 1);
            }
        }
        //******************************************引导1*****************************************
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("3_SecondServer", "TutorialStepNew", "TutorialNew", 1);
        }
    }

    /// <summary>
    /// Retry target of the error alert: sends a one-time 0_BeforeLogin_N_E event, then posts
    /// getLoadingInfo again, whose reply returns to BaseInfo_CallBack.
    /// </summary>
    void GetBaseInfoAgain()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1E)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1E = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_E", "TutorialStep", "Tutorial", 1);
        }

        LoadingAllBaseInfo();
    }
}
