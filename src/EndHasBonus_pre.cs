/*
 * Runs the end-of-race reward alert. It shows the player's rank, prize and VIP bonus, an optional
 * paid wheel spin and a rank list, then credits the total coins and closes. Start picks bonus mode
 * or rank-only mode from the race data; in bonus mode it fills the labels, plays the win sound and
 * arms the wheel when a price is offered. Buttons, the alert manager and game events (share
 * result, payment check) lead to EndOpenShop, which hides the panels, sends the coin total and
 * starts a three-second timer in Update. When that timer runs out, plus a further one-second timer
 * after a top race, OnClickClose2 unregisters events, deletes the race and returns forgo to the
 * alert.
 */
using System;

/// <summary>
///well done.
/// exit the window and wait for alert to call back.
/// </summary>
public class EndHasBonus_pre : ViewBase,AlertHandler,EventHandler
{
    #region CONST or ReadOnly fields
    /// <summary>
    /// Vertical step between rank boxes; it is negative, so each later box sits 100 units below the
    /// one before.
    /// </summary>
    const int m_BoxHeght = -100;
    /// <summary>
    /// Local y of the first rank box. With the step above, box 0 sits at 250 and box 3 at -50.
    /// </summary>
    const int m_StartY = 250;
    /// <summary>
    /// Rank lists with more boxes than this get dragging turned on in CheckCanDragItem.
    /// </summary>
    const int m_CanDragMaxNum = 4;
    #endregion

    #region inspector values
    public UnityEngine.GameObject Main;
    public UnityEngine.GameObject TurntableBtn;
    public UnityEngine.GameObject Turntable;
    public UnityEngine.GameObject TurntableClose;
    public UnityEngine.BoxCollider TurntableBox;
    public UILabel Price2B;
    public UnityEngine.Transform TurntablePre2;
    public TweenPosition EndTween2;
    public UILabel BonusText2;
    public UILabel BonusText3;
    public UILabel VipBonusText2;
    public UILabel AllBonusText2;

    /// <summary>
    /// Time in seconds at which the wheel turns fastest; the arctan curve in Update is centred
    /// here.
    /// </summary>
    public float m_dCurveMid2 = 7;
    /// <summary>
    /// Width of the arctan curve; smaller values make the spin-up and slow-down sharper around the
    /// midpoint.
    /// </summary>
    public float m_dCurveParam2 = 1.0f;
    /// <summary>
    /// Total degrees the wheel turns. The CheckPay handler adds the landing offset for the bought
    /// slot to this value before spinning.
    /// </summary>
    public float m_dRotateAngle2 = 3600.0f;
    /// <summary>
    /// Length of the spin in seconds; Update stops the wheel once the elapsed time passes it.
    /// </summary>
    public float m_dwRotateTime2 = 15.0f;
    private float m_dCurAngle2 = 0;
    private float m_dTime2 = 0;
    /// <summary>
    /// Scale and offset are set together in the CheckPay handler, so the curve gives 0 degrees at
    /// time 0 and m_dRotateAngle2 degrees at m_dwRotateTime2.
    /// </summary>
    private float m_dCurveScale2 = 0.0f;
    private float m_dCurveOffset2 = 0.0f;
    /// <summary>
    /// Set by a successful payment check; while true, Update advances the wheel each frame.
    /// </summary>
    public bool m_IfStartRotation2 = false;
    /// <summary>
    /// True only when InitSecond found a wheel price; without it a payment check never starts the
    /// spin.
    /// </summary>
    private bool m_IfStart2 = false;
    public UnityEngine.AudioClip WheelSound;
    private UnityEngine.AudioSource m_wheelSound;
    public UnityEngine.AudioClip EndWheelSound;
    private UnityEngine.AudioSource m_EndWheelSound;

    public UnityEngine.GameObject Bonus;
    public UnityEngine.GameObject Rank;
    public UnityEngine.GameObject RankBoxPre;
    public UnityEngine.GameObject ListRoot;
    public UIDraggablePanel ListDrag;

    public UILabel rankNum;
    public UILabel WinNum;
    public UILabel VipNum;
    public UILabel AllBonus;
    public UISprite MissionIcon;
    public UISprite MissionIconRank;
    public UnityEngine.GameObject First;
    public UnityEngine.GameObject Second;
    public UnityEngine.AudioClip ConestWinAudioClipTop3;
    public UnityEngine.AudioClip ConestWinAudioClipOther;
    public UnityEngine.AudioClip CloseSound;

    #endregion

    #region fields
    private int m_tempRankNum;
    public UnityEngine.GameObject FaceBookObj;
    public UISprite ShareObj;
    public UILabel ShareLab;
    public UnityEngine.GameObject BecomeVip;
    public UIAtlas[] PrefabIconAtlas;
    /// <summary>
    /// False in rank-only mode. It decides whether closing the rank view returns to the bonus view
    /// or ends the alert.
    /// </summary>
    private bool m_IfBonus = true;

    /// <summary>
    /// Number of rank boxes to build, read from the race data in Start.
    /// </summary>
    private int m_NeedShowNum;
    private float m_DelayTime3 = 3.0f;
    private bool m_IfDelay3 = false;
    /// <summary>
    /// Seconds counted since EndOpenShop started the close delay.
    /// </summary>
    private float m_DelayGo3;
    /// <summary>
    /// Set by EndOpenShop; when true, closing the alert opens the shop.
    /// </summary>
    private bool m_IfShop;
    /// <summary>
    /// Set by F_ShowAlert and sent along with the coin total, so the receiver knows whether the
    /// alert came from the scene UI.
    /// </summary>
    private bool m_IfScence;
    #endregion


    /// <summary>
    /// Second, one-second timer used only after a top race, so the AddRank event goes out before
    /// the alert closes.
    /// </summary>
    private bool m_IfDelayTop;	
	private float m_DelayGoTop;	
	const float m_DelayTimeTop =1.0f;	

    #region built-in fun
    // Use this for initialization
    void Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // Rank-only races show just the rank list. Other races show the bonus view and register
        // the share and payment events that only that view answers.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
        {
            m_IfBonus = false;
            Rank.SetActive(true);
        }
        else
        {
            m_IfBonus = true;
            Bonus.SetActive(true);
        }
        if (m_IfBonus)
        {
            RegisterEventHandle(EM_GAMEEVENT.EndShare, this);
            RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
            // The share button shows only when this store value is set. With a share reward the
            // label gives the amount, e.g. "2500" shown as "2,500". Without one, the button moves
            // 200 units right and its text has no amount.
            if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    FaceBookObj.SetActive(true);
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10136), int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare).ToString("n0"));
                }
                else
                {
                    FaceBookObj.SetActive(true);
                    FaceBookObj.transform.localPosition = new UnityEngine.Vector3(FaceBookObj.transform.localPosition.x + 200, FaceBookObj.transform.localPosition.y, FaceBookObj.transform.localPosition.z);
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10137)); 
                }
            }
            // setInfo must run before playWinAudio, because playWinAudio picks its sound from the
            // rank that setInfo stores in m_tempRankNum.
            setInfo();
            playWinAudio();
            InitSecond();
        }
        // The rank list is built in both modes.
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankRewardNum;
        CheckEnoughBox();
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (m_IfStartRotation2)
        {
            m_dTime2 += UnityEngine.Time.deltaTime;
            if (m_dTime2 <= m_dwRotateTime2)
            {
                // angle(t) = scale * (atan((t - mid) / param) - offset). With mid 7, param 1, time
                // 15 and a 3960-degree turn: offset = atan(-7) ≈ -1.429 and scale ≈ 3960 / (1.446
                // + 1.429) ≈ 1377. The wheel is then at about 1968 degrees at t = 7 and 3960 at t
                // = 15, fast in the middle and slow at both ends.
                m_dCurAngle2 = m_dCurveScale2 * ((float)Math.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                // Negated so the wheel turns in the negative z direction.
                m_dCurAngle2 = -m_dCurAngle2;
                TurntablePre2.localEulerAngles = new UnityEngine.Vector3(0, 0, m_dCurAngle2);
            }
            else
            {
                // The frame that passes the end time does not move the wheel, so it rests where
                // the last in-range frame left it. Resetting time and angle lets a later spin
                // start from zero.
                m_IfStartRotation2 = false;
                m_dTime2 = 0.0f;
                m_dCurAngle2 = 0.0f;
                EndTween2.enabled = true;
                if (m_wheelSound != null)
                {
                    if (m_wheelSound.isPlaying)
                        m_wheelSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }
        }
        // Started by EndOpenShop. After 3 seconds a top race hides Main, sends AddRank and waits
        // one more second before closing; other races close at once.
        if (m_IfDelay3)
        {
            m_DelayGo3 += UnityEngine.Time.deltaTime;
            if (m_DelayGo3>m_DelayTime3)
            {
                m_IfDelay3 = false;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace)
				{
				    // Clearing the flag means the rank event is sent only once for this race.
				    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = false;
                    Main.SetActive(false);
                    m_IfDelayTop = true;
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, 1);
				}
				else
				{
					OnClickClose2();
				}
            }
        }
	    if(m_IfDelayTop)
		{
			m_DelayGoTop += UnityEngine.Time.deltaTime;
			if(m_DelayGoTop>m_DelayTimeTop)
			{
				m_IfDelayTop = false;
				OnClickClose2();
			}
		}
	}
	
	#endregion

	#region Button Event Fun

	/// <summary>
	///  unRegister Event and set  alert back text "forgo"
	/// </summary>
	void OnClickClose2()
	{
        // Events are dropped first, so no Esc or payment message reaches this view after the race
        // record is deleted.
        UnregisterObjEvent(this);
        m_ControlMgr.m_DBMgr.m_RaceDB.DeleteOneRace();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
        // m_IfShop comes from EndOpenShop: the shop-button and share-with-shop paths set it, while
        // the plain collect path clears it.
        if (m_IfShop)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "0");
        }
	}

    void OnClickRank()
    {
        Rank.SetActive(true);
        Bonus.SetActive(false);
    }

    void OnClickRankClose()
    {
        // In bonus mode this only swaps back to the bonus view. In rank-only mode it is the way
        // out, so it plays the close sound and ends the alert.
        if (m_IfBonus)
        {
            Rank.SetActive(false);
            Bonus.SetActive(true);
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
            }
            OnClickClose2();
        }
    }
    /// <summary>
    /// set the mission icon of the rank view and create the rank boxes
    /// </summary>
    private void CheckEnoughBox()
    {
        // Uses the first prefab atlas that holds a sprite named after the mission. If none has it,
        // it tries to load icon/<name>.png from the resource pack, and leaves the icon unchanged
        // when that file is missing too.
        bool IfHaveIcon = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
            {
                IfHaveIcon = true;
            }
		}
        if (IfHaveIcon)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                {
                    MissionIconRank.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIconRank.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
        }
        else
        {
            string resUri = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(resUri))
            {
                UnityEngine.Texture2D mytexture2D = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resUri);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRank, resUri, mytexture2D, "AllPngWH", "icon");
            }
        }
        // Fixed size of the rank-view icon, set whichever source the image came from.
        MissionIconRank.transform.localScale = new UnityEngine.Vector3(164, 328, 1);
        for (int i = 0; i < m_NeedShowNum; i++)
        {
            CreateBox(i);
        }
        CheckCanDragItem();

    }

    private void CreateBox(int index)
    {
        UnityEngine.GameObject newItem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(RankBoxPre);
        newItem.name = "RankBox_" + index;
        // Assigning transform.parent keeps the world position, so local position and scale are set
        // after parenting to place the box in ListRoot's space.
        newItem.transform.parent = ListRoot.transform;
        newItem.transform.localPosition = new UnityEngine.Vector3(0, m_StartY + index * m_BoxHeght, -1);
        newItem.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
        // A box without an EndRankInfo_pre component is placed but left unfilled.
        EndRankInfo_pre tempBox = newItem.GetComponent<EndRankInfo_pre>();
        if (tempBox != null)
        {
            tempBox.F_InitRankBox(index);
        }
    }

    private void CheckCanDragItem()
    {
        // For example, 4 boxes stay fixed, while 5 or more can be dragged.
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled = true;
        }
        else
        {
            ListDrag.enabled = false;
        }
    }
    #endregion
    #region EventHandler 接口实现

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                // Esc acts only while the wheel is hidden: from rank it goes back to bonus, from
                // bonus it runs the same path as closing; once closing has hidden both, it does
                // nothing, so the coins are credited once.
                if (m_IfBonus)
                {
                    if (!Turntable.activeSelf)
                    {
                        if (Rank.activeSelf)
                        {
                            Rank.SetActive(false);
                            Bonus.SetActive(true);
                        }
                        else if (Bonus.activeSelf)
                        {
                            OnClickShowBonus();
                        }
                    }

                }
                else
                {
                    OnClickClose2();
                }
                break;
            case EM_GAMEEVENT.EndShare:
                // Parameter1 carries the share style as an int; other styles are ignored.
                if ((int)Parameter1 == (int)EM_ShareStyle.EndFB)
                {
                    EndOpenShop(true);
                }
                else if ((int)Parameter1 == (int)EM_ShareStyle.EndFBNoShop)
                {
                    EndOpenShop(false);
                }
                break;            
            case EM_GAMEEVENT.CheckPay:
                // Gold above zero starts the spin. The close button and wheel collider are
                // switched off so the wheel can't be closed or bought again mid-spin.
                if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
                {
					TurntableClose.SetActive(false);
					TurntableBox.enabled = false;
					// V_RaceIndex picks both the wheel slot and the multiplier shown for it.
					int TPID = m_ControlMgr.m_DBMgr.m_ShopDB.V_RaceIndex;
					float Mega = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableMega[TPID];
					if (m_IfStart2)
					{
						// Each of the 16 slots spans 22.5 degrees, so slot 0 adds a full 360 and
						// slot 2 adds 315. The sum is added to the current m_dRotateAngle2.
						m_dRotateAngle2 = m_dRotateAngle2 + (360.0f - TPID * (360.0f / 16.0f));
						m_IfStartRotation2 = true;
						// The offset makes the angle 0 at time 0; the scale then stretches the
						// curve to reach m_dRotateAngle2 exactly at m_dwRotateTime2.
						m_dCurveOffset2 = (float)Math.Atan(-m_dCurveMid2 / m_dCurveParam2);
						m_dCurveScale2 = m_dRotateAngle2 / ((float)Math.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
						// The old reward is shown before Reward is replaced by the bought gold.
						// EndOpenShop later parses that value back, and float.Parse accepts the
						// group separators that "n0" adds.
						BonusText2.text = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward).ToString("n0");
						m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
						// A multiplier with a fraction shows one decimal (1.5 gives "1.5"); a
						// whole one shows none (2 gives "2").
						if (Mega - (int)Mega > 0)
						{
							VipBonusText2.text = Mega.ToString("n1");
						}
						else
						{
							VipBonusText2.text = Mega.ToString("n0");
						}
						AllBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
						{
							m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
						}
					}
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region Private Fun

    void setInfo()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
        // Ranks 1 to 3 get the First layout (and later the top-3 sound); lower ranks get Second.
        m_tempRankNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank;
        if (m_tempRankNum <= 3)
        {
            First.SetActive(true);
        }
        else
        {
            Second.SetActive(true);
        }
        rankNum.text = m_tempRankNum.ToString("n0");
        
        bool IfHaveIcon = false;
        // Same icon lookup as CheckEnoughBox, applied to the bonus-view icon at 250 by 250.
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
            {
                IfHaveIcon = true;
            }
        }
        if (IfHaveIcon)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName;
        }
        else
        {
            string resUri = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(resUri))
            {
                UnityEngine.Texture2D mytexture2D = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resUri);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, resUri, mytexture2D, "AllPngWH", "icon");
            }
        }
        MissionIcon.transform.localScale = new UnityEngine.Vector3(250, 250, 1);

        float vipNum = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore);
        // The become-VIP prompt shows only when no VIP bonus was earned and the VIP control is on.
        if (vipNum == 0 && m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo((int)EM_CtrlsType.Vip))
        {
            BecomeVip.SetActive(true);
        }
        VipNum.text = vipNum.ToString("n0");

        float oldWinner = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        WinNum.text = oldWinner.ToString("n0");
        BonusText3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10349), float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward).ToString("n0"));
        // For example, VipMore "500" and Reward "2000" give 2,500. The fraction is dropped for the
        // label, and the total goes to the leaderboard.
        float allNum = vipNum + oldWinner;
        AllBonus.text = ((int)allNum).ToString("n0");

        m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestTournamentWin,
            (long)allNum);
    }

    void OnClickOther()
    {
        // The share tick. Its state decides, in OnClickOpenShop and OnClickShowBonus, whether
        // collecting first posts a Facebook feed.
        if (ShareObj.enabled)
        {
            ShareObj.enabled = false;
        }
        else
        {
            ShareObj.enabled = true;
        }
    }

	void OnClickOpenShop()
	{
        // With Facebook login and the tick on, the feed is posted and nothing is collected here;
        // collecting waits for an EndShare event. Otherwise it collects right away with the shop
        // flag set. It differs from OnClickShowBonus in passing true and in setting that flag.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true, true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true, false);
                }
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(true);
            }
        }
        else
        {
            EndOpenShop(true);
        }
	}

	void EndOpenShop(bool IfShop)
	{
		m_IfShop = IfShop;
		// Starts the three-second timer in Update that closes the alert.
		m_IfDelay3 = true;
        Bonus.SetActive(false);
        Turntable.SetActive(false);
        // Reward may already hold the wheel gold from the CheckPay handler, so after a spin the
        // total uses that amount.
        float vipNum = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore);
        float oldWinner = float.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        float allNum = vipNum + oldWinner;

        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        // The coins go out as one event carrying the total and the scene flag; nothing here
        // changes the balance itself.
        if (m_IfScence)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (int)allNum,true);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (int)allNum, false);
        }
	}

    void OnClickShowBonus()
    {
        // Without login, a ticked share box only starts Facebook login and collects nothing; an
        // unticked box collects at once.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false, true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false, false);
                }
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(false);
            }
        }
        else
        {
            if (ShareObj.enabled)
            {
                m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
            }
            else
            {
                EndOpenShop(false);
            }
        }
    }

    void OnClickShowBonus2()
    {
        // Stops both wheel sounds before collecting so they don't play on after the view hides.
        if (m_wheelSound != null)
        {
            if (m_wheelSound.isPlaying)
                m_wheelSound.Stop();
        }
        if (m_EndWheelSound != null)
        {
            if (m_EndWheelSound.isPlaying)
                m_EndWheelSound.Stop();
        }
        EndOpenShop(false);
    }

	public void F_ShowAlert(string Parameter)
	{
        if (Parameter == "0")//scene ui is (0)
		{
			m_IfScence = true;
		}
		else
		{
			m_IfScence = false;
		}
	}

    public void F_ClosedAlert()
    {
        // A close from the alert manager goes through the same collect path as the bonus button,
        // including the Facebook branches.
        safeUseDB();
        OnClickShowBonus();
    }

    void playWinAudio()
    {
        if (m_tempRankNum <= 3)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipTop3, false);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipOther, false);
            }
        }
    }

    #endregion

    #region second pay

    void OnClickBuy()
    {
        Turntable.SetActive(true);
        Bonus.SetActive(false);
    }
    void OnClickBuyEnd()
    {
        Turntable.SetActive(false);
        Bonus.SetActive(true);
    }

    void OnClickTurntable()
    {
        // The payment result comes back as a CheckPay event, which starts the spin.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 0);
    }


	void InitSecond()
	{
		// An empty price means no wheel offer: the button stays hidden and m_IfStart2 stays false.
		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice != string.Empty)
		{
			TurntableBtn.SetActive(true);
		    m_IfStart2 = true;
			Price2B.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice);
			string pidListStr = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid;
			m_ControlMgr.m_PhoneHelper.F_InitShopItem(pidListStr);
		}

	}
    #endregion
}
