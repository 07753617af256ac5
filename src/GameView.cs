/*
 * Sets up the slot-machine game screen and keeps it refreshed while it is open. Awake swaps the
 * background, icon and special-symbol textures from the current mission's resource pack. For each
 * swap it reuses the ChangeImg sprite and the Change texture as scratch holders. Update runs
 * several separate countdown timers that refresh race rewards and activity data, make a one-time
 * video request and download the next unlocked mission. HandleEventMsg handles the ActiveOk event
 * registered in Start: it shows the props panel, fills the doubling labels and fetches any
 * activity images not yet on disk.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class GameView:ViewBase , EventHandler
{
	public GameObject videoObj;
	public GameObject PropObj;

	public UISprite BackGroundImg;
	public UISprite BackGroundIcon;
	public UISprite BackGroundIcon2;
	public GameObject BackPlayMovieImg;

	public UISprite ChangeImg;


	public UIAtlas SpecBounsAtlas;//BonusPlace
	public UIAtlas SpecScatterAtlas;//Scatter
	public UIAtlas SpecWildAtlas;//Wild
	public UIAtlas SpecChangeAtlas;//Wild排队时播放动画
	public UIAtlas SpecLongAtlas;//LongWild
	public UIAtlas ChangeingAtlas;//Wild移动动画
	public UIAtlas SpecChangeAtlas256;//Wild排队时播放动画
	public UIAtlas ChangeingAtlas256;//Wild移动动画

	public UIAtlas Round2x2Atlas;//2X2combIcon
	public UIAtlas Round3x3Atlas;//3X3combIcon
	public UIAtlas DragonsAtlas;

	public NoviceTipsGame_pre NoviceTipsObj;
	public GameObject NoviceTipsActiveObj;

	/// <summary>
	/// Scratch texture that every resource-pack lookup in Awake and its helpers overwrites, so it
	/// holds only the latest result.
	/// </summary>
	private Texture2D Change;


	//活动界面
	private SettingDB.ActivityInfo m_activityTemp;
	private int m_ActivityNum;

	private string packName = string.Empty;

	private MissionDB.MissionInfo m_missionInfo;
	private string m_MissionResPackPath;

	/// <summary>
	/// Timers start close to their thresholds so the first refresh comes soon after opening:
	/// activity starts at 170 of 180, so it fires after about 10 seconds and then every 180.
	/// </summary>
	private float m_ActivityPassTime = 170f;		//活动隔一段时间重新读系统档时间
	private float m_ActivityReUpdate = 180f;
	public List<UIAtlas>BigIconAdminList = new List<UIAtlas>(); // 华丽5行大图标的atals集合

	private string m_BackImg = string.Empty;
	private string m_GoToImg = string.Empty;
	private string m_CloseImg = string.Empty;
	/// <summary>
	/// The next-mission check uses a strict greater-than and starts at 30 against a threshold of
	/// 20, so it fires on the first frame the queue is non-empty and then every 20 seconds.
	/// </summary>
	private float m_CheckDownLoadNextLvlTime = 20f;
	private float m_CheckDownLoadNextLvlGo = 30f;
	/// <summary>
	/// Starts at 20 of 30, so the video request in Update is made about 10 seconds after opening;
	/// m_IfSpeedUpCheck then stops it from repeating.
	/// </summary>
	private float m_ChangeTimeGo = 20f;
	private float m_ChangeTime = 30f;
	/// <summary>
	/// Starts at 35 of 45, so race rewards refresh about 10 seconds after opening and then every 45
	/// seconds.
	/// </summary>
	private float m_JackPotPassTime = 35f;
	private float m_JackPotReUpdate = 45f;
	//加倍道具
	public UILabel ExpLabX2;
	public UILabel WinLabX2;
	public UILabel RaceLabX2;
	public GameObject Center;
	/// <summary>
	/// Set when the first video request is made; nothing in this class resets it, so the request
	/// happens at most once per instance.
	/// </summary>
	private bool m_IfSpeedUpCheck=false;

	//--------------UI层--------------------------------
	void Awake ()
	{
		// Runs before every m_ControlMgr access below.
		safeUseDB();
		if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelLoading != 0)
		{
			m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoading ();
		}
		m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;
		packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// The main slots texture is applied unconditionally; the slotsIcon and slots_2 textures
		// below are applied only when the lookup returns non-null.
		Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots");
		m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, Change); 

		// Only the ThreeThreeThree panel layout gets the separate slotsIcon background.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeThreeThree)
		{   //335时换iconIcon
			Change=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slotsIcon");
			if(Change!=null)
			{
				Debuger.Log("slotsIconslotsIconslotsIconslotsIcon");
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon, Change); 
			}
		}
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count>0)
		{
			Change=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots_2");
			if(Change!=null)
			{
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon2, Change); 
			}
		}

		// ChangeWildAnimRes and CombBlockIconRes both reassign ChangeImg.atlas, so each texture
		// swap goes with the atlas set just before it.
		ChangeWildAnimRes();//wild替换素材

		CombBlockIconRes();//合符8.14

		ChangeSlotsBackMovie ();//替换背景

	}
	void Start ()
	{
		// Registering here lets HandleEventMsg repeat the props check and label updates when
		// ActiveOk arrives.
		RegisterEventHandle (EM_GAMEEVENT.ActiveOk,this);
		// The props panel appears only when the Prop control is enabled and the player holds at
		// least one Wild or DoubleCoin prop; nothing here hides it again.
		if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo ((int)EM_CtrlsType.Prop)) {
			if(m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropWild)>0
			   ||m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropDoubleCoin)>0)
			{
				PropObj.SetActive(true);
			}
		} 

		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips==0)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();
		}

	}

	//判断能否下载
	private bool IsEnoughFreeSpace()
	{
		long Space = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
		// Compares free device space with the mission pack size; on success it also writes that
		// size to V_DownFileSize as a side effect.
		if(Space<m_missionInfo.FileSize)
		{
			return false;
		}else{
			m_ControlMgr.m_ResHelper.V_DownFileSize=m_missionInfo.FileSize;
			return true;
		}
	}

	private void DownLoadFinsh_CallBack(string xml)
	{
		// The callback gets a numeric result as text. A result of 0 goes straight on to the next
		// queued mission; any other value ends the chain until Update's next periodic check.
		int result = int.Parse(xml);
		switch (result)
		{
			case 0:
				DownLoadNextLevel();
				break;
			case 1:
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Works on the head of V_NextOpenMission. If the mission's resources are already present, it
	/// does nothing. If only the pack file exists, it drops the head and retries recursively.
	/// Otherwise it starts one download, but only when none is running and there is enough space.
	/// Example: for queue [A, B] with A's pack on disk, A is removed and B is handled in the same
	/// call.
	/// </summary>
	private void DownLoadNextLevel()
	{
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count >0)
		{

			m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_ControlMgr.m_DBMgr.m_LvDB. V_NextOpenMission[0]);
			// Pack path has the form ms/<name>.assetbundle, e.g. ms/Level5.assetbundle for a
			// mission named Level5.
			m_MissionResPackPath="ms/"+m_missionInfo.name + ".assetbundle";
			if(!m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
			{
				if(!m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
				{
					if(!m_ControlMgr.m_ResHelper.V_IsDownFile&&IsEnoughFreeSpace())
					{
						m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel=true;
						m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath,  m_missionInfo.name, DownLoadFinsh_CallBack);
					}
				}
				else{
					m_ControlMgr.m_DBMgr.m_LvDB. V_NextOpenMission.RemoveAt(0);
					DownLoadNextLevel();
				}
			}
		}

	}
	//刷新大奖
	private void SyncJackPot()
	{
		//Fb大奖是否开启
		m_ControlMgr.m_DBMgr.m_MissionDB.F_GetJackPotInfo ();
		//当前mission的Fb
		m_ControlMgr.m_DBMgr.m_MissionDB.F_GetRaceInfo ();
	}
	private void SyncRaceReward()
	{//刷新赛车大奖
		m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceReward ();
	}

	private void Update()
	{
		F_CheckBackKey();

		//--------------------------Jackpot------------
		m_JackPotPassTime += Time.deltaTime;
		if (m_JackPotPassTime >= m_JackPotReUpdate)
		{
			m_JackPotPassTime = 0;
			SyncRaceReward ();
		}

		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
		{
			m_ChangeTimeGo+=Time.deltaTime;
			// The timer only counts while V_IFAd is true; otherwise the video object is hidden
			// every frame.
			if(!m_IfSpeedUpCheck&&m_ChangeTimeGo>=m_ChangeTime)
			{
				m_ChangeTimeGo=0;
				m_IfSpeedUpCheck=true;
				m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
			}

		}
		else
		{
			videoObj.SetActive(false);
		}
		//-----------------checkNextLevel------------
		//检查是否下载 下一Mission
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count >0)
		{
			m_CheckDownLoadNextLvlGo += Time.deltaTime;
			if (m_CheckDownLoadNextLvlGo>m_CheckDownLoadNextLvlTime)
			{
				m_CheckDownLoadNextLvlGo = 0;
				DownLoadNextLevel();
			}
		}
		//-----------------ACTIVE------------
		m_ActivityPassTime += Time.deltaTime;
		if (m_ActivityPassTime >= m_ActivityReUpdate)
		{
			m_ActivityPassTime = 0;
			ActivitySyncMissionAndPay();
			// Video777 info refreshes on the same 180-second cycle as the activity offers.
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
		}
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2){
		if (EventId == EM_GAMEEVENT.ActiveOk) {
			if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo ((int)EM_CtrlsType.Prop)) {
				if(m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropWild)>0
				   ||m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum((int)EM_PropType.PropDoubleCoin)>0)
				{
					PropObj.SetActive(true);
				}			}
			int rate = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff((int)EM_ActiveType.Exp);
			// A rate of -1 leaves the label unchanged. Rates are formatted with n0, so 1500 shows
			// as 1,500 under an English culture.
			if(rate!=-1)
			{
				ExpLabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10144),rate.ToString("n0"));
			}
			rate = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff((int)EM_ActiveType.WinDouble);
			if(rate!=-1)
			{
				WinLabX2.text =string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10147),rate.ToString("n0"));
			}
			rate = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff((int)EM_ActiveType.RaceDouble);
			if(rate!=-1)
			{
				
				RaceLabX2.text =  string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10148),rate.ToString("n0"));
			}
			//资源拉取
			m_ActivityNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum;
			if (m_ActivityNum > 0) {
				for (int i = 0; i < m_ActivityNum; i++) {
					m_activityTemp = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex (i);
					// File names come from the activity Id, e.g. Id 12 gives active/12_back.png,
					// active/12_goto.png and active/12_close.png.
					m_BackImg = "active/" + m_activityTemp.Id + "_back.png";
					m_GoToImg = "active/" + m_activityTemp.Id + "_goto.png";
					m_CloseImg = "active/" + m_activityTemp.Id + "_close.png";
					// Only the back image is checked: if it is missing, all three images are
					// requested, and if it exists, none are.
					if (!m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
						//active任务背景图片
						m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.ActiveImgAdd, m_BackImg, null);
						//active任务传送门图片
						m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.GotoImgAdd, m_GoToImg, null);
						//active关闭按钮图片
						m_ControlMgr.m_ResHelper.F_DownLoadFile (m_activityTemp.CloseImgAdd, m_CloseImg, null);
					}
				}
			}
		}
	}
	//SyncMission和红包
	private void ActivitySyncMissionAndPay()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential ();
	}

	//WILD动画替换响应
	private void ChangeWildAnimRes(){
		// For WildChange machines, loads the Play texture into the queue-animation atlas. If an
		// active texture is configured, it then loads that into the moving-wild atlas. For the two
		// WonderlandParty missions, WonderlandSpc picks the 256 atlas variants; for all others,
		// V_New256 does, and an empty string selects the standard atlas.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType (EM_SlotsGameStyle.WildChange)) {
			SlotsMachineDB.ChangeWild changeWildConfig = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig;
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name ==	"WonderlandParty"
				||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name ==	"WonderlandParty2"){
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc==string.Empty)
				{
					ChangeImg.atlas = SpecChangeAtlas;
				}else{
					ChangeImg.atlas = SpecChangeAtlas256;
				}
			}else{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256==string.Empty)
				{
					ChangeImg.atlas = SpecChangeAtlas;
				}else{
					ChangeImg.atlas = SpecChangeAtlas256;
				}
			}
			Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName,  changeWildConfig.Play);

			m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			
			if (changeWildConfig.active != string.Empty)
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name ==	"WonderlandParty"
					||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name ==	"WonderlandParty2"){
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc==string.Empty)
					{
						ChangeImg.atlas = ChangeingAtlas;
					}else{
						ChangeImg.atlas = ChangeingAtlas256;
					}
					
				}else{
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256==string.Empty)
					{
						ChangeImg.atlas = ChangeingAtlas;
					}else{
						ChangeImg.atlas = ChangeingAtlas256;
					}
				}
				Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName,  changeWildConfig.active);

				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
				
			}
		}
	}

	//8.14 合图分辨率替换
	private void CombBlockIconRes()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.combinedIcon))
		{
			// The 2x2 and 3x3 textures are handled separately: either, both or neither may be
			// swapped, each into its own atlas, depending on whether its name is empty.
			string blockTexName=m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same2x2;
			if(blockTexName!=string.Empty)
			{
				ChangeImg.atlas = Round2x2Atlas;
				Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName,  blockTexName);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			}
			blockTexName=m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
			if(blockTexName!=string.Empty)
			{
				ChangeImg.atlas = Round3x3Atlas;
				Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName,  blockTexName);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			}
		}
		
	}
	//打开排行
	private void  OnClickRank()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.topRankInfo, string.Empty, null, string.Empty, true);
		//埋点
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_rank", "CLICK", "UI", 1);
	}
//--------------8.20 龙BAR--------------------
	private void DragonsRes()
	{
		// Applies the dragon animation texture only when the bar name is exactly DragonsBar and an
		// animation name is set.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName=="DragonsBar")
		{   
			string tempDragons=m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsAnimName;
			if(tempDragons!=string.Empty)
			{
				ChangeImg.atlas = DragonsAtlas;
				Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack (packName,  tempDragons);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture (ChangeImg, Change);
			}
		}
	}
	//替换背景视频
	private void ChangeSlotsBackMovie ()
	{
		// Exactly one of the static background and the movie background stays active, chosen by
		// the mission's IsMovieBack flag.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsMovieBack){
			BackGroundImg.gameObject.SetActive (false);
			BackPlayMovieImg.gameObject.SetActive (true);
		} else{
			BackGroundImg.gameObject.SetActive (true);
			BackPlayMovieImg.gameObject.SetActive (false);

		}
	}
}
