/*
 * Runs a video-for-coins button. MoneyNotEnoughAd and ReceiveVideo777 events set its background
 * and coin text from the level database and show or hide SpeedUp. ReceiveVideo777 may also show
 * MoreObj and start downloading an image. Clicking while SpeedUp is active opens an alert, passing
 * this GameObject and the name EndVideo. EndVideo hides SpeedUp and calls F_GetVideo777Info on the
 * level database.
 */
using UnityEngine;

public class VideoCoins_pre : ViewBase, EventHandler 
{
    public UISprite VideoBG;
	public GameObject MoreObj;
	public GameObject SpeedUp;
	public UILabel LabVideo;

    private string bg1 = "videoCoins";
    private string bg2 = "videoCoins2";

	void Start () 
	{
		safeUseDB();

		RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
		RegisterEventHandle(EM_GAMEEVENT.ReceiveVideo777, this);
	}
	
	void Update () 
	{
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
		if(EventId == EM_GAMEEVENT.MoneyNotEnoughAd)
        {
			if((int)Parameter1 == (int)EM_ADVideoType.FirstNoOffersYes)
			{
				// A non-empty tips title picks the second background sprite.
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty)
				{
					VideoBG.spriteName = bg2;
				}
				else
				{
					VideoBG.spriteName = bg1;
				}
				
				LabVideo.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10065),m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins);
                SpeedUp.SetActive(true);
			}
			else if((int)Parameter1 == (int)EM_ADVideoType.DisplayOffers)
            {
                SpeedUp.SetActive(false);
			}
		}
		else if(EventId == EM_GAMEEVENT.ReceiveVideo777)
		{
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty)
			{
				VideoBG.spriteName = bg2;
			}
			else
			{
				VideoBG.spriteName = bg1;
			}
			LabVideo.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10065),m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins);

			// MoreObj and the download only follow when Parameter1 is 0 and the 777 flag is set;
			// the download is skipped if the URL is empty or the file is already present.
			if((int)Parameter1 == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_If777)
			{
				if (MoreObj != null)
				{
					MoreObj.SetActive(true);
				}

				string dowurl = m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_777Img;
				string savepath = "Quit/" + m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Id777 + "_back.png";
				if (dowurl != string.Empty && !m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(savepath))
				{
					m_ControlMgr.m_ResHelper.F_DownLoadFile(dowurl, savepath, DownFinsh_CallBack);
				}
			}
		}
	}
	
	private void DownFinsh_CallBack(string xml)
	{
		
	}
	
	void OnClick()
	{
		if(SpeedUp.activeSelf)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "1", gameObject, "EndVideo", true);
		}
	}
	
	private void OnClickMore()
	{
		m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
		if (MoreObj != null)
		{
			MoreObj.SetActive(false);
		}
	}
	
	private void EndVideo()
	{
		SpeedUp.SetActive(false);
		SyncMissionAndPay();
	}
	
	private void SyncMissionAndPay()
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
	}
}
