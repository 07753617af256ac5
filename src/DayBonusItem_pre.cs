/*
 * Draws one day tile of a five-day bonus track. On Start it reads how many days the player has
 * collected and compares that with this tile's DayNum. It then picks one of three looks: collected
 * (grey, check sprite, text hidden), collectable, or not yet collectable. Day 1 uses its own pair
 * of background sprites.
 */
using UnityEngine;

public class DayBonusItem_pre : ViewBase
{
	public UISprite BackGround;
	public UISprite Collected;
	public UISprite GoldDay;
	public UILabel DayNumStr;
	public UILabel BonusStr;
	public UILabel CoinsStr;
	
	private int m_CollectDay;
	
	public int DayNum = 1;
	
	private string m_notCollect = "DefaultBg";
	private string m_CanCollect = "CanCollectBg";
	
	private string m_notCollectFirst = "DefaultBgFirst";
	private string m_CanCollectFirst = "CanCollectBgFirst";
	
	void Start()
	{
		safeUseDB();
		
		ShowDayBonusInfo();
		
		ShowCanGetGold();
		
		DayNumStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10043), DayNum);
		CoinsStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(10044);
	}
	
	private void ShowDayBonusInfo()
	{
		m_CollectDay = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day;
		
		// Example: with 2 days collected, tiles 1 and 2 show collected, tile 3 collectable and
		// tiles 4 and 5 not collectable. From 5 collected on, tile 5 stays collectable and the
		// rest show collected.
		if(m_CollectDay < 5)
		{
			if(m_CollectDay >= DayNum)
			{
				ShowCollected();
			}
			else if(m_CollectDay + 1 == DayNum)
			{
				ShowCanCollect();
			}
			else
			{
				ShowNotCollect();
			}
		}
		else
		{
			if(DayNum == 5)
			{
				ShowCanCollect();
			}
			else
			{
				ShowCollected();
			}
		}
	}
	
	private void ShowCollected()
	{
		ShowBGImg(false);
		// Half-intensity grey dims the collected tile.
		BackGround.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
		Collected.enabled = true;
        BonusStr.enabled = false;
        CoinsStr.enabled = false;
	}
	
	private void ShowCanCollect()
	{
		ShowBGImg(true);
		Collected.enabled = false;
		BonusStr.enabled = true;
		CoinsStr.enabled = true;
	}
	
	private void ShowNotCollect()
	{
		ShowBGImg(false);
		Collected.enabled = false;
        BonusStr.enabled = true;
        CoinsStr.enabled = true;
	}
	
	private void ShowBGImg(bool canCollect)
	{
		if(DayNum == 1)
		{
			if(canCollect)
			{
				BackGround.spriteName = m_CanCollectFirst;
			}
			else
			{
				BackGround.spriteName = m_notCollectFirst;
			}
		}
		else
		{
			if(canCollect)
			{
				BackGround.spriteName = m_CanCollect;
			}
			else
			{
				BackGround.spriteName = m_notCollect;
			}
		}
	}
	
	private void ShowCanGetGold()
	{
		
	}
}
