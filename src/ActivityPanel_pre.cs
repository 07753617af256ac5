/*
 * Shows an activity panel with a dollar amount and a background image in MySprite. The image is
 * loaded at once when the resource file is already present, or after a download whose callback
 * does the same load.
 */
using UnityEngine;

public class ActivityPanel_pre : ViewBase 
{
	public UISprite MySprite;
	public UILabel MyLab;

	private string m_BackImg = string.Empty;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void InitLab(string LabString)
	{
		// int.Parse throws on text that is not a whole number; "1234567" shows as $1,234,567 where
		// the culture groups digits with commas.
		MyLab.text = "$" + int.Parse(LabString).ToString("n0");
		MyLab.enabled = true;
	}

	public void InitActivityPanel(int index, string id, int type, string image)
	{
		m_BackImg = "panel/" + id + "_back.png";
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
		{
			DownFinsh_CallBack(string.Empty);
		}
		else
		{
			m_ControlMgr.m_ResHelper.F_DownLoadFile(image, m_BackImg, DownFinsh_CallBack);
		}
	}

	private void DownFinsh_CallBack(string xml)
	{
		Texture2D NewTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MySprite, m_BackImg, NewTexture, 
		                                                      "AllPngWH", string.Empty);
	}
}
