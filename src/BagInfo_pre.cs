/*
 * Fills one row of a bag list from the bag database entry at a given index. When asked, it loads
 * the sender's picture, either from an image already in the atlas or as a 64x64 picture fetched
 * through the Facebook SDK. Clicking yes passes the entry's Id to the parent CheckBag_pre and
 * calls its GetBouns.
 */
using UnityEngine;
using Facebook;
public class BagInfo_pre : ViewBase 
{
	public UISprite BagIcon;
	public UILabel BagNums;
	public UILabel BagSendName;
	public UILabel BagScre;
	public UILabel BagSendTime;

	private BagDB.BagBonus myBagInfo;
	private int m_index;
	private CheckBag_pre parentScr;
	/// <summary>
	/// Keeps F_StartGetIcon from starting a second request; nothing clears it afterwards, so later
	/// calls do nothing while the image is still missing from the atlas.
	/// </summary>
	private bool m_IsDownLoadIcon = false;
	
	public void F_initBagInfo(int index, GameObject parent)
	{
		safeUseDB();
		
		parentScr = parent.GetComponent<CheckBag_pre>();
		m_index = index;
		safeUseDB();
		GetInfoByIndex(m_index);
		if (myBagInfo != null)
		{
			ShowInfo();
		}
	}
	
	public void F_StartGetIcon()
	{
		// An FBId of "0" means no picture is looked up or fetched.
		if (myBagInfo.FBId != "0")
		{
			if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(myBagInfo.FBId, "AllPngWH"))
			{
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(BagIcon, myBagInfo.FBId, "AllPngWH", string.Empty);
			}
			else
			{
				if (!m_IsDownLoadIcon)
				{
					m_IsDownLoadIcon = true;
					FB.API(FaceBookHelper.GetPictureURL(myBagInfo.FBId, 64, 64), Facebook.HttpMethod.GET, Picture_Callback);
				}
			}
		}
	}
	
	void Picture_Callback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError("头像获取失败，错误信息为：" + result.Error);
			return;
		}
		Debug.Log("排行头像加载完成");
		if (BagIcon != null)
		{
			m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(BagIcon, result.Texture, myBagInfo.FBId,
			                                                                 "AllPngWH", "FBHead");
			// The scale is set after the texture is applied, so the picture shows at 76 by 76.
			BagIcon.transform.localScale = new Vector3(76, 76, 1);
		}
	}
	
	void OnClickYes()
	{
		parentScr.BagOnlyID = myBagInfo.Id;
		parentScr.GetBouns();
	}
	
	void Start () 
	{
	}
	
	private void ShowInfo()
	{
		BagNums.text = myBagInfo.NumID;
		BagSendName.text = myBagInfo.SendName;
		
		switch((EM_BonusStyle)myBagInfo.Type)
		{
		case EM_BonusStyle.invite:
			break;
		case EM_BonusStyle.receive:
			break;
		case EM_BonusStyle.send:
			break;
		case EM_BonusStyle.GCM:
			break;
		default:
			break;
		}
		
		BagSendTime.text = myBagInfo.Time;
	}
	
	private void GetInfoByIndex(int index)
	{
		myBagInfo = m_ControlMgr.m_DBMgr.m_BagDB.F_GetRankByIndex(index);
	}
}
