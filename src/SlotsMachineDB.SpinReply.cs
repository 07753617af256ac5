/*
 * Turns the server's XML reply to one spin into this class's per-spin state, then announces that
 * the state is ready. RandResult_CallBack runs only while the m_IfSpinOnce latch is set. It clears
 * the previous win lists, reads the achievements, then reads the root/result attributes in a fixed
 * order. From them it writes line wins, special wins, free-spin counters, feature flags, jackpot
 * values and the reel grid. Later blocks read what earlier ones wrote, above all m_SlotsResult,
 * m_NowMission.FreeTime and m_slotsIcon, so moving a block changes results. A reply with no result
 * node takes a recovery branch instead, and slotsResultOk is sent at the end of both branches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Linq;

public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// Handles one spin reply; xml is the raw reply text. Parsing relies on fixed attribute
    /// formats. Attributes such as win, line and special are read without a null check, and every
    /// split field goes through int.Parse or float.Parse. A missing attribute or a malformed number
    /// therefore throws part way through, leaving some fields updated and slotsResultOk unsent.
    /// </summary>
    private void RandResult_CallBack(string xml)
    {
		// m_IfSpinOnce acts as a one-shot latch. The first call after it is set clears it and goes
		// on. Any further call before it is set again returns at once, without touching state or
		// sending slotsResultOk.
		if(m_IfSpinOnce)
		{
			m_IfSpinOnce = false;
		}
		else
		{
			return;
		}

		// These lists are parallel: index i of m_winLine, m_winPoint, m_winNum and m_winLineList
		// describes the same winning line. They are emptied together so the icon-count loop
		// further down only walks this reply's lines.
		m_winLine.Clear();
		m_winPoint.Clear();
		m_winNum.Clear();
		m_winLineList.Clear();
        m_winLineBonus.Clear();

        // The special-win lists are emptied before the special attribute and the play cases below
        // call SplitSpecWinStr for this spin.
        m_speLine.Clear();
        m_spePoint.Clear();
		m_spePos.Clear();
        
		// m_SlotsResult starts at noReward and later sections only raise it. A line win sets
		// goldReward or multiGoldReward, and each special result turns noReward into SpecialReward
		// or a gold style into goldAndSpecial.
		m_SlotsResult = EM_RewardStyle.noReward;

        ResetRewardLine();


        // With no resolver, LoadXml does not fetch external resources such as a DTD named in the
        // reply. The same m_xmlDoc instance serves every reply, and LoadXml replaces its previous
        // content.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        Debug.Log("Spin结果为：" + xml);
       
        //读取充值弹出框配置
        //监测是否有top弹出框。
        XmlNodeList acheve = m_xmlDoc.SelectNodes("root/achieves/achieve");
        // Each achieve node must carry a type attribute. Nodes whose type is not 3, 4 or 5 are
        // passed over.
        if(acheve!=null)
        {
            // Each matching type sets its top flag to true. Nothing in this method sets those
            // flags back to false, so they stay raised across later replies until other code
            // clears them.
            for(int i =0;i<acheve.Count;i++)
            {
                //top麦收
                if(acheve[i].Attributes["type"].Value == "3")
                {
                    m_IfTopFreeSpin = true;
                    // m_IfFirstTop takes the type of the first achievement marked isFirst="true"
                    // while it is still 0, so the earliest one in document order wins. Example: a
                    // type 4 node followed by a type 5 node, both marked isFirst, leave
                    // m_IfFirstTop at 4.
                    if (acheve[i].Attributes["isFirst"] != null && acheve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 3;
                    }
                }
                else if (acheve[i].Attributes["type"].Value == "4")
                {
                    m_IfTopFiveOfAKind = true;
                    if (acheve[i].Attributes["isFirst"] != null && acheve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 4;
                    }
                }
                else if (acheve[i].Attributes["type"].Value == "5")
                {
                    m_IfTopBigWin = true;
                    if (acheve[i].Attributes["isFirst"] != null && acheve[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 5;
                    }
                }
            }
        }



        //监测是否有结果内容
        XmlNode slotsResultNode = m_xmlDoc.SelectSingleNode("root/result");
        // Everything up to the matching else needs root/result. A reply without it goes straight
        // to the recovery branch at the end.
        if (slotsResultNode != null)
        {
            //监测收费引导1第六步是否完成
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N", "TutorialStep", "Tutorial", 1);
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
                    }
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N", "TutorialStep", "Tutorial_Old", 1);
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
                    }
                }
            }

            //监测最后赢钱
            m_lastWin = float.Parse(slotsResultNode.Attributes["win"].Value);
            
            //检测是否使用道具
            if (slotsResultNode.Attributes["props"] != null)
            {
                // Prop results are reset before parsing so a prop used on the previous spin does
                // not carry over to this one.
                m_IfWildProp = false;
                m_UseWildResult.Clear();
                m_UseDoubleCoinResult = 0;
                
                // Each ';' entry is "type:data", and F_SetmPropNum is called with -1 for every
                // entry's type whatever its data. Example: a wild-type entry with data "3,7" gives
                // m_UseWildResult [3, 7] and m_IfWildProp true. A double-coin entry with data "2"
                // sets m_UseDoubleCoinResult to 2.
                string[] propUseList = slotsResultNode.Attributes["props"].Value.Split(';');
                for (int i = 0; i < propUseList.Length; i++)
                {
                    string[] propUse = propUseList[i].Split(':');
                    int propType = int.Parse(propUse[0]);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(propType, -1);
                    if (propType == (int)EM_PropType.PropWild)
                    {
                        string[] propUseWild = propUse[1].Split(',');
                        for (int j = 0; j < propUseWild.Length; j++)
                        {
                            m_UseWildResult.Add(int.Parse(propUseWild[j]));
                        }
                        m_IfWildProp = true;
                    }
                    else if (propType == (int)EM_PropType.PropDoubleCoin)
                    {
                        m_UseDoubleCoinResult = int.Parse(propUse[1]);
                    }
                }
            }
            else
            {
                m_IfWildProp = false;
                m_UseWildResult.Clear();
                m_UseDoubleCoinResult = 0;
            }

            //检测是否Spin一次获得道具
            if(slotsResultNode.Attributes["drop_props"]!=null)
            {
                m_IfStartAddProp = true;
                m_IfGuidProp = false;
                m_AddPropType = 0;
                m_AddPropValue = 0;
                string[] addPropStr = slotsResultNode.Attributes["drop_props"].Value.Split('*');
                m_AddPropType = int.Parse(addPropStr[0]);
                m_AddPropValue = int.Parse(addPropStr[1]);

                if (slotsResultNode.Attributes["guide"] != null)
                {
                    m_IfGuidProp = slotsResultNode.Attributes["guide"].Value == "1";
                }
                
            }
            else
            {
                m_IfStartAddProp = false;
                m_IfGuidProp = false;
                m_AddPropType = 0;
                m_AddPropValue = 0;
            }

            //检测Daily Money
            if (slotsResultNode.Attributes["dropBox"] != null)
            {
                m_IfDropCollect = true;
                string[] dropCollectResult = slotsResultNode.Attributes["dropBox"].Value.Split('_');
                m_DropName = dropCollectResult[0];
                m_IfCollectMissionBonus = dropCollectResult[1] == "1";
            }
            else
            {
                m_IfDropCollect = false;
                m_DropName = string.Empty;
                m_IfCollectMissionBonus = false;
            }

            //监测是否有任务完成
            if (slotsResultNode.Attributes["task"] != null)
            {
                DailyBar_CallBack(slotsResultNode.Attributes["task"].Value);
            }
            else
            {
                DailyBar_CallBack(string.Empty);
            }

            //查看是否有最大连赢
            if(m_lastWin  > m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10)
            {
                m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWin,
                    (long)m_lastWin);
                m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWinRatio,
                    (long)(m_lastWin/m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost));
            }

            

            //监测一般中奖
            if (!string.IsNullOrEmpty(slotsResultNode.Attributes["line"].Value))
            {
                // Entries are split on '|', each "lineId,points,third[,bonus]". Example
                // "0,500,2_7_12|3,200,4,50" gives m_winLine [0, 3], m_winPoint [500, 200],
                // m_winNum [3, 4], m_winLineList ["2,7,12", ""] and m_winLineBonus ["0", "50"].
                string[] winLineStr = slotsResultNode.Attributes["line"].Value.Split('|');
                for (int i = 0; i < winLineStr.Length; i ++)
                {
                    string[] oneWinStr = winLineStr[i].Split(',');
                    // Line id 0 carries its cell positions in the third field instead of a count.
                    // The underscores become commas so the icon loop below can split them, and the
                    // count becomes the number of positions. In this branch a missing bonus field
                    // is padded with "0".
                    if (int.Parse(oneWinStr[0]) == 0)
                    {
                        m_winLine.Add(int.Parse(oneWinStr[0]));
                        m_winPoint.Add(int.Parse(oneWinStr[1]));
                        string winLine = oneWinStr[2].Replace("_", ",");
                        string[] winLineInt = winLine.Split(',');
                        m_winNum.Add(winLineInt.Length);
                        m_winLineList.Add(winLine);

                        if(oneWinStr.Length > 3)
                        {
                            m_winLineBonus.Add(oneWinStr[3]);
                        }
                        else
                        {
                            m_winLineBonus.Add("0");
                        }                        
                    }
                    else
                    {
                        // For any other line id the third field is the number of matching icons
                        // itself, stored straight into m_winNum.
                        m_winLine.Add(int.Parse(oneWinStr[0]));
                        m_winPoint.Add(int.Parse(oneWinStr[1]));
                        m_winNum.Add(int.Parse(oneWinStr[2]));
                        // Other lines hold no positions: an empty entry keeps m_winLineList
                        // aligned with m_winLine.
                        m_winLineList.Add(string.Empty);

                        if (oneWinStr.Length > 3)
                        {
                            m_winLineBonus.Add(oneWinStr[3]);
                        }
                    }
                }

                //查看是否多线中奖
                if(winLineStr.Length > 1)
                {
                    m_SlotsResult = EM_RewardStyle.multiGoldReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldReward;
                }
            }

            //监测Spin出最大Icon
            if(!string.IsNullOrEmpty(slotsResultNode.Attributes["special"].Value))
            {
                Debuger.LogWarning("发现特殊中奖，特殊中奖为：" + slotsResultNode.Attributes["special"].Value);
                string[] spinEvent = slotsResultNode.Attributes["special"].Value.Split('|');
                // With two or more parts, only the first two are passed to SplitSpecWinStr. If the
                // first part's second field equals icon_bonus, they go in the given order.
                // Otherwise the second part is handled first, so a bonus part in second place runs
                // before the other part.
                if (spinEvent.Length >= 2)
                {
                    string[] specInfo = spinEvent[0].Split(',');
                    if(int.Parse(specInfo[1]) == (int)EM_SoltsIconInfo.icon_bonus)
                    {
                        SplitSpecWinStr(spinEvent[0]);
                        SplitSpecWinStr(spinEvent[1]);
                    }
                    else
                    {
                        SplitSpecWinStr(spinEvent[1]);
                        SplitSpecWinStr(spinEvent[0]);
                    }
                }
                else if(spinEvent.Length > 0)
                {
                    SplitSpecWinStr(spinEvent[0]);
                }
                else
                {
                    Debuger.LogError("特殊中奖字串为空");
                }

                //查看是否一般段中奖和特殊段中奖
                if(m_SlotsResult == EM_RewardStyle.noReward)
                {
                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                }

                //特殊能用
                m_Speconce = true;
            }

            //恢复游戏里程碑次数
            if(m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                // In this branch plg must be present. The player's points are overwritten with it
                // only when they differ, so an equal value makes no call.
                if (!string.IsNullOrEmpty(slotsResultNode.Attributes["plg"].Value))
                {
                    long oldExp = long.Parse(slotsResultNode.Attributes["plg"].Value);
                    if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != oldExp)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(oldExp);
                    }
                }
                
                //恢复升级或者获得经验值
                if(slotsResultNode.Attributes["isLvlUp"]!=null)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCanLevelUp();
                    //激励
                    m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserDayBonusNew2();
                }
                //获得经验值
                else if (slotsResultNode.Attributes["exp"] != null)
                {
                     // When exp is present, cutexp must be present as well; both go to
                     // F_SetPlayerExp together.
                     long exp = long.Parse(slotsResultNode.Attributes["exp"].Value);
                     long lexp = long.Parse(slotsResultNode.Attributes["cutexp"].Value);
                     if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                     {
                         m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerExp(exp, lexp);
                     }
                }
            }

            //如果获取了FreeSpin，先自由次数存起来
           
            int freeNum=0;
            // free is the remaining free-spin count. A count above the current FreeTime marks new
            // spins: FreeTime 3 and free "8" set both flags and FreeTime becomes 8. Without the
            // attribute FreeTime drops to 0. The newfree block below rewrites both m_IsNewFreeSpin
            // flags either way, so their final values come from there and from the later selfree
            // and play handling.
            if (slotsResultNode.Attributes["free"] != null)
            {
                freeNum = int.Parse(slotsResultNode.Attributes["free"].Value);
                if (freeNum > m_NowMission.FreeTime)
                {
                    m_IsNewFreeSpin = true;
                    m_IsNewFreeSpin2 = true;
                }
                m_NowMission.FreeTime = freeNum;
            }
            else
            {
                m_IsNewFreeSpin = false;
                 m_IsNewFreeSpin2 = false;
                m_NowMission.FreeTime = 0;
            }
            //双倍游戏
            if (slotsResultNode.Attributes["wm"] != null)
            {
                m_IfDoubleGame = true;
            }
            else
            {
                m_IfDoubleGame = false;
            }

            // m_IsStartFreeSpin is only raised here, so a count of 0 leaves it as it was. The
            // ended-session branch of freerst is where it is lowered.
            if (freeNum > 0)
            {
                m_IsStartFreeSpin = true;
                m_NowMission.FreeTime = freeNum;
            }

            //获取自由次数累计次数
            if (slotsResultNode.Attributes["newfree"] != null)
            {
                //新次数
                m_FreeNewNum = int.Parse(slotsResultNode.Attributes["newfree"].Value);

                m_NowMission.FreeAll = m_FreeNewNum;
                m_NowMission.FreeBonusAll = 0;

                m_IsNewFreeSpin = true;
                m_IsNewFreeSpin2 = true;
            }
            else
            {
                m_FreeNewNum = 0;
                m_IsNewFreeSpin = false;
                m_IsNewFreeSpin2 = false;
            }

            //获取自由次数选择累计次数
            if (slotsResultNode.Attributes["selfree"] != null)
            {
                m_IsSellectFreeSpin = true;

                m_IsNewFreeSpin = true;
                m_IsNewFreeSpin2 = true;

                // Entries are "index_bonus_num" separated by commas and are appended to the three
                // parallel mission lists, which are cleared only when selfree is absent. Example
                // "1_200_5,2_300_10" adds [1, 2], [200, 300] and [5, 10].
                string[] selfreeSpinResult = slotsResultNode.Attributes["selfree"].Value.Split(',');
                for (int i = 0; i < selfreeSpinResult.Length; i++)
                {
                    string[] selstr = selfreeSpinResult[i].Split('_');
                    m_NowMission.m_SellectFreeSpinIndexOne.Add(int.Parse(selstr[0]));
                    m_NowMission.m_SellectFreeSpinBonusOne.Add(int.Parse(selstr[1]));
                    m_NowMission.m_SellectFreeSpinNumOne.Add(int.Parse(selstr[2]));
                }
            }
            else
            {
                m_IsSellectFreeSpin = false;
                m_NowMission.m_SellectFreeSpinIndexOne.Clear();
                m_NowMission.m_SellectFreeSpinBonusOne.Clear();
                m_NowMission.m_SellectFreeSpinNumOne.Clear();
            }

            

            //监测FreeSpinBet
            if (slotsResultNode.Attributes["freebet"] != null)
            {
                m_FreeBet = int.Parse(slotsResultNode.Attributes["freebet"].Value);
            }
            else
            {
                m_FreeBet = 0;
            }

            //特殊图表倍数
            if (slotsResultNode.Attributes["multiply"] != null)
            {
                m_Multiply = int.Parse(slotsResultNode.Attributes["multiply"].Value);
            }
            else
            {
                m_Multiply = 0;
            }
            
            //监测FreeSpin结算
            if (slotsResultNode.Attributes["freerst"] != null)
            {
                //如果等于0
                if (m_NowMission.FreeTime == 0)
                {
                    m_NowMission.FreeTime = 0;
                    // Ending clears the start and new flags, copies the totals into the mission
                    // and removes locked wilds and icons. The lock checks further down need
                    // FreeTime above 0, so they cannot add locks back in the same reply.
                    m_IsEndFreeSpin = true;
                    m_IsEndFreeSpin2 = true;
                    m_IsStartFreeSpin = false;
                    m_IsNewFreeSpin = false;
                    m_IsNewFreeSpin2 = false;
                    string[] freeSpinEndResult = slotsResultNode.Attributes["freerst"].Value.Split(',');
                    m_FreeEndAllNum = int.Parse(freeSpinEndResult[0]);
                    m_FreeEndWin = float.Parse(freeSpinEndResult[1]);

                    m_NowMission.FreeAll = m_FreeEndAllNum;
                    m_NowMission.FreeBonusAll = m_FreeEndWin;
                    CleanAllLockWild();
                    CleanAllLockIcon();
                }
                //展示
                else
                {
                    string[] freeSpinEndResult = slotsResultNode.Attributes["freerst"].Value.Split(',');
                    m_FreeEndAllNum = int.Parse(freeSpinEndResult[0]);
                    m_FreeEndWin = float.Parse(freeSpinEndResult[1]);
                    m_NowMission.FreeAll = m_FreeEndAllNum;
                    int newFreeSpins = V_NewFreeSpin;
                    int freeSpinsLeft = V_FreeSpinNum;
                    
                    // After a retrigger, the tally is shown as 0 while V_FreeSpinNum is still
                    // below V_NewFreeSpin; once the difference is zero or more the real running
                    // win is shown. Example: newFreeSpins 10 and freeSpinsLeft 8 shows 0;
                    // newFreeSpins 10 and freeSpinsLeft 12 shows the win.
                    if(m_IsNewFreeSpin2)
                    {
                        int result = freeSpinsLeft - newFreeSpins;

                        if (result < 0)
                        {
                            m_NowMission.FreeBonusAll = 0;
                        }
                        else
                        {
                            m_NowMission.FreeBonusAll = m_FreeEndWin;
                        }
                    }
                    else
                    {

                        m_NowMission.FreeBonusAll = m_FreeEndWin;
                    }
                }
                // The achievement is added for every reply carrying freerst, whether the session
                // ended or not.
                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.freeSpin10);
            }
            // m_InFreeSpin is rebuilt on every result. It is true when spins remain and none were
            // newly granted, when m_IsEndFreeSpin is set, or when new spins were granted and
            // FreeTime is at least m_FreeNewNum. Example: FreeTime 5 with no newfree gives true.
            // FreeTime 8 with newfree 10 gives false while m_IsEndFreeSpin is false.
            m_InFreeSpin = false;
            if ((m_NowMission.FreeTime > 0 && !m_IsNewFreeSpin) || m_IsEndFreeSpin || (m_IsNewFreeSpin && m_NowMission.FreeTime >= m_FreeNewNum))
                m_InFreeSpin = true;

            //监测BonusGame
            if (slotsResultNode.Attributes["game"] != null)
            {
                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
                m_IsStartMiniGame = true;
                m_NowMission.MiniGame = int.Parse(slotsResultNode.Attributes["game"].Value);
            }
			
			//每根线上Icon图标数
			for(int i=0;i<m_winNum.Count;i++)
			{
				if(m_winLine[i] == 0)
				{
					string[] iconLocal = m_winLineList[i].Split(',');
					Debuger.Log("m_AddIconEachRow:" + m_AddIconEachRow[m_RowCount - 1]);
					for(int j=0;j<iconLocal.Length;j++)
					{
						if(int.Parse(iconLocal[j]) >= m_AddIconEachRow[m_RowCount - 1])
						{
							m_IsMaxNumIconShow = true;
							break;
						}
					}
				}
				else if(m_winNum[i] == 5)
				{
					m_IsMaxNumIconShow = true;
				}
			}
			

            //wild转换
            if (slotsResultNode.Attributes["isWildCh"] != null)
            {
                m_IsChangeWild = true;
                
                string[] tmpChangeWild = slotsResultNode.Attributes["isWildCh"].Value.Split('_');

                string[] tmpChangeWildIndex = tmpChangeWild[0].Split(',');

                if (tmpChangeWild.Length > 1)
                {
                    string[] tmpChangeWildRow = tmpChangeWild[1].Split(',');

                    for (int i = 0; i < tmpChangeWildRow.Length; i++)
                    {
                        m_ChangeWildRow.Add(int.Parse(tmpChangeWildRow[i]));
                    }

                    for(int i=0;i<tmpChangeWildIndex.Length;i++)
                    {
                        m_ChangeWildIndex.Add(int.Parse(tmpChangeWildIndex[i]));
                    }
                    m_ChangeWildIndex.Sort();
                }
                else
                {
                    for (int i = 0; i < tmpChangeWildIndex.Length; i++)
                    {
                        m_ChangeWildIndex.Add(int.Parse(tmpChangeWildIndex[i]));
                    }
                    m_ChangeWildIndex.Sort();
                }
            }

            //互换图表
            if (slotsResultNode.Attributes["isSymbol"] != null)
            {
                string[] tmpBLockType = slotsResultNode.Attributes["isSymbol"].Value.Split('_');

                m_BlockType = (EM_IconBlockType)(int.Parse(tmpBLockType[0]));
                m_BlockIconIndex = int.Parse(tmpBLockType[1]);

                //如果需要播放动画
                if(m_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
                {
                    m_IsPlayCombMovie = true;
                }
                else
                {
                    m_IsPlayCombMovie = false;
                }
            }
            else
            {
	            m_BlockType = EM_IconBlockType.None;
            }

            //大图标
            if (slotsResultNode.Attributes["isCombi"] != null)
            {
                string[] tmpBigIcon = slotsResultNode.Attributes["isCombi"].Value.Split('_');

                m_BigIconVideo = int.Parse(tmpBigIcon[0]);

                // Width 3 maps to BigIcon3x3 for any height of 3 or more. Widths 4 and 5 need a
                // height of 3, 4 or 5. Any other pair, such as "3_2" or "6_3", leaves
                // m_BigIconAdminType unchanged from the last reply.
                if (int.Parse(tmpBigIcon[1]) == 3 && int.Parse(tmpBigIcon[2]) >= 3)
                {
                    m_BigIconAdminType = EM_BigAdminType.BigIcon3x3;
                }
                else if (int.Parse(tmpBigIcon[1]) == 4)
                {
                    if (int.Parse(tmpBigIcon[2]) == 3)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x3;
                    }
                    else if (int.Parse(tmpBigIcon[2]) == 4)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x4;
                    }
                    else if (int.Parse(tmpBigIcon[2]) == 5)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x5;
                    }
                }
                else if (int.Parse(tmpBigIcon[1]) == 5)
                {
                    if (int.Parse(tmpBigIcon[2]) == 3)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x3;
                    }
                    else if (int.Parse(tmpBigIcon[2]) == 4)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x4;
                    }
                    else if (int.Parse(tmpBigIcon[2]) == 5)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x5;
                    }
                }

                m_BigIconAdminIndex = int.Parse(tmpBigIcon[3]);

                m_BigIconAdminIndexType = int.Parse(tmpBigIcon[5]);
            }

            //监测wild锁定
            if (slotsResultNode.Attributes["isLock"] != null && slotsResultNode.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
            {
                CheckLockWild(slotsResultNode.Attributes["isLock"].Value);
            }

            //监测Icon锁定
            if (slotsResultNode.Attributes["iconLock"] != null && slotsResultNode.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
            {
                CheckLockIcon(slotsResultNode.Attributes["iconLock"].Value);
            }

            //监测是否有不动的Wild
            if (slotsResultNode.Attributes["isExpWild"]!=null)
            {
                V_StandWildPos = slotsResultNode.Attributes["isExpWild"].Value;
                V_StartStandWildPos = V_StandWildPos;
            }


            // Without ExpwildMul the stand-wild rate falls back to 1, so it can be used as a plain
            // multiplier.
            if (slotsResultNode.Attributes["ExpwildMul"] != null)
            {
                V_StandWildRate = int.Parse(slotsResultNode.Attributes["ExpwildMul"].Value);
            }
            else
            {
                V_StandWildRate = 1;
            }

            //是否有深度信息
			//结果
			if(slotsResultNode.Attributes["icons"]!=null)
			{
                // Each comma value is written into an existing slot of m_slotsIcon, so the list
                // must already hold at least that many entries. CheckAddIcon(i) runs right after
                // cell i is written, with the add-icon lists cleared first. CheckSpecAndShow2 runs
                // once after the whole grid is in place.
                string[] iconResults = slotsResultNode.Attributes["icons"].Value.Split(',');
				m_AddIconDList.Clear();
                m_AddIconOnce.Clear();

				for(int i=0;i<iconResults.Length;i++)
				{
					//设置变量
					m_slotsIcon[i] = int.Parse(iconResults[i]);
                    CheckAddIcon(i);
                    
				}

                
                //检测最后结果数，如果存海底捞月，则显示全屏动画
                CheckSpecAndShow2();
              
            }
            else
            {
                // Without icons the grid comes from stuffSlotsIcon2 instead. TurntableScattar,
                // FreeSpinTurn, isToCh and ic_num below read m_slotsIcon, so they must stay after
                // this block.
                stuffSlotsIcon2();
            }

            //自由转换条UFO Jack
            if (slotsResultNode.Attributes["isToCh"] != null)
            {
                // With V_LoneIconIcon empty, the raw isToCh text goes to V_FreeSpinAniPos
                // unchanged. Otherwise the positions are filtered into stand-wild positions.
                if (V_LoneIconIcon == string.Empty)
                {
                    V_FreeSpinAniPos = slotsResultNode.Attributes["isToCh"].Value;
                }
                else
                {
                    List<int> tmpValue = new List<int>();
                    List<string> tmpRow = new List<string>();

                    

                    string[] tmpStandWild = slotsResultNode.Attributes["isToCh"].Value.Split(',');

                    int rowNum = 0;

                    for (int i = 0; i < tmpStandWild.Length; i++)
                    {
                        rowNum=F_GetRowNum(int.Parse(tmpStandWild[i]));

                        // Keeps at most one position per row, the first in reply order whose icon
                        // value is above 20. A row is only recorded once a position passes, so a
                        // lower icon does not block a later cell of the same row. Example:
                        // positions 7, 2 and 11, where 7 and 2 share a row and all three icons
                        // exceed 20, keep 7 and 11.
                        if (!tmpRow.Contains(rowNum.ToString()) && m_slotsIcon[int.Parse(tmpStandWild[i])] > 20)
                        {
                            tmpValue.Add(int.Parse(tmpStandWild[i]));
                            tmpRow.Add(rowNum.ToString());
                        }
                    }

                    // The kept positions are sorted and joined with commas and no trailing comma,
                    // so the example gives "7,11". An empty result leaves both stand-wild fields
                    // untouched.
                    tmpValue.Sort();

                    string tmpStand = string.Empty;

                    for (int i = 0; i < tmpValue.Count; i++)
                    {
                        tmpStand += tmpValue[i].ToString();

                        if (i < tmpValue.Count - 1)
                        {
                            tmpStand += ",";
                        }
                    }

                    if (tmpStand != string.Empty)
                    {
                        V_StandWildPos = tmpStand;
                        V_StartStandWildPos = V_StandWildPos;
                    }
                    

                    Debug.Log(V_StandWildPos);
                }

            }
			
			// A missing wildMultiply means a multiplier of 1, and a missing wildMulIcon means 0.
			if(slotsResultNode.Attributes["wildMultiply"]!=null)
            {
                m_MutliWild = int.Parse(slotsResultNode.Attributes["wildMultiply"].Value);
            }
            else
            {
                m_MutliWild = 1;
            }
            if (slotsResultNode.Attributes["wildMulIcon"] != null)
            {
                m_MutliHighValue = int.Parse(slotsResultNode.Attributes["wildMulIcon"].Value);
            }
            else
            {
	            m_MutliHighValue =0;
            }
             
            //需注
            if (slotsResultNode.Attributes["isReveal"] != null)
            {
                string[] tmpRevealStr = slotsResultNode.Attributes["isReveal"].Value.Split('_');

                m_RevealList.Clear();
                string[] tmpReveal = tmpRevealStr[0].Split(',');

                for (int i = 0; i < tmpReveal.Length; i++)
                {
                    m_RevealList.Add(int.Parse(tmpReveal[i]));
                }

                m_RevealIconIndex = tmpRevealStr[1];

                m_IfReveal = true;
            }
            else
            {
                m_RevealList.Clear();
                m_RevealIconIndex = string.Empty;
                m_IfReveal = false;
            }

            //Play
            if (slotsResultNode.Attributes["play"] != null)
            {
                string[] playTypeStr = slotsResultNode.Attributes["play"].Value.Split(';');

                for (int i = 0; i < playTypeStr.Length; i++)
                {
                    // Each entry must contain ':' even when its data is empty. Its number picks a
                    // case, and a number with no case is passed over. Several cases share fields
                    // such as m_FreeBet, m_ChangeWildIndex2 and m_SlotsResult, so a later entry
                    // overwrites or builds on what earlier entries and sections left.
                    string[] playTypeOne = playTypeStr[i].Split(':');
                    int playType = int.Parse(playTypeOne[0]);

                    switch ((EM_NewPlayType)playType)
                    {
                        //中心大图标
                        case EM_NewPlayType.MiddleBigIcon:
                            {
                                // MiddleBigIcon data is "pos,pos_flag". Positions are kept as
                                // strings, and flag 1 sets m_IfMiddleBigIconEvent. Empty data
                                // turns the feature off.
                                if (playTypeOne[1] != string.Empty)
                                {
                                    string[] bigIconStr = playTypeOne[1].Split('_');
                                    m_MiddleBigIconList.Clear();
                                    string[] bigIconPos = bigIconStr[0].Split(',');

                                    for (int j = 0; j < bigIconPos.Length; j++)
                                    {
                                        m_MiddleBigIconList.Add(bigIconPos[j]);
                                    }

                                    m_IfMiddleBigIconEvent = int.Parse(bigIconStr[1]) == 1;

                                    m_IfMiddleBigIcon = true;
                                }
                                else
                                {
                                    m_MiddleBigIconList.Clear();
                                    m_IfMiddleBigIconEvent = false;
                                    m_IfMiddleBigIcon = false;
                                }

                                break;
                            }
                        case EM_NewPlayType.FreeSpinAdd:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // FreeSpinAdd data is "pos,pos_count". Example "4,9_3" gives
                                    // m_FreeSpinAddList [4, 9] and m_FreeSpinAddNum 3.
                                    string[] freeSpinAddStr = playTypeOne[1].Split('_');
                                    m_FreeSpinAddList.Clear();
                                    string[] freeSpinAddPos = freeSpinAddStr[0].Split(',');

                                    for (int j = 0; j < freeSpinAddPos.Length; j++)
                                    {
                                        m_FreeSpinAddList.Add(int.Parse(freeSpinAddPos[j]));
                                    }

                                    m_FreeSpinAddNum = int.Parse(freeSpinAddStr[1]);

                                    m_IfFreeSpinAdd = true;


                                    //发送全屏动画
                                    string specialWinStr = "0,13,";
                                    // Builds a string in the same form the special attribute uses:
                                    // the fixed prefix "0,13," and the positions joined by '_'. It
                                    // then goes through SplitSpecWinStr and the usual style
                                    // upgrade. Example: positions [4, 9] give "0,13,4_9".
                                    for(int j=0;j<m_FreeSpinAddList.Count;j++)
                                    {
                                        specialWinStr += m_FreeSpinAddList[j].ToString();
                                        if(j<m_FreeSpinAddList.Count-1)
                                        {
                                            specialWinStr += "_";
                                        }
                                    }

                                    SplitSpecWinStr(specialWinStr);

                                    if(m_SlotsResult == EM_RewardStyle.noReward )
                                    {
                                        m_SlotsResult =  EM_RewardStyle.SpecialReward;
                                    }
                                    else
                                    {
                                        m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                    }

                                    //特殊能用
                                    m_Speconce = true;
                                }
                                else
                                {
                                    m_FreeSpinAddList.Clear();
                                    m_FreeSpinAddNum = 0;
                                    m_IfFreeSpinAdd = false;
                                }

                                break;
                            }
                        case EM_NewPlayType.CompassWild:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_IfCompassWild = true;
                                    m_CompassWildEndPos.Clear();

                                    // CompassWild data is "start_dir_ends": "6_2_7,8" gives start
                                    // 6, direction 2 and end positions [7, 8].
                                    string[] compassInfo = playTypeOne[1].Split('_');
                                    m_CompassWildStartPos = int.Parse(compassInfo[0]);

                                    m_CompassWildDir = int.Parse(compassInfo[1]);

                                    string[] comPassList = compassInfo[2].Split(',');

                                    for (int j = 0; j < comPassList.Length; j++)
                                    {
                                        m_CompassWildEndPos.Add(int.Parse(comPassList[j]));
                                    }
                                }
                                else
                                {
                                    m_IfCompassWild = false;
                                    m_CompassWildStartPos = 0;
                                    m_CompassWildDir = 0;
                                    m_CompassWildEndPos.Clear();
                                }

                                break;
                            }
                        case EM_NewPlayType.TurntableScattar:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_TurntableScattarList.Clear();
                                    string[] turntableResult = playTypeOne[1].Split('_');

                                    m_TurntableScattarResult = int.Parse(turntableResult[0]);
                                    // m_TurntableType is text parsed on every use. A result of 3
                                    // or more with a type below 3 shows the scatter wheel. Any
                                    // other combination takes the free-spin path, which forces
                                    // both new-spin flags on.
                                    if(m_TurntableScattarResult >= 3 && int.Parse(m_TurntableType) <3)
                                    {
                                        m_IfTurntableScattar = true;
                                    }
                                    else
                                    {
                                        m_IfTurntableFreeSpin = true;

                                        m_IsNewFreeSpin = true;
                                        m_IsNewFreeSpin2 = true;

                                        string specialWinStr ="0,13,";
                                        List<int> specList = new List<int>();

                                        // Cells holding icon value 9 become the synthetic
                                        // special's positions. With 9 at cells 1 and 13 the string
                                        // is "0,13,1_13", and with no such cell it is "0,13,".
                                        for(int j=0;j<m_slotsIcon.Count;j++)
                                        {
                                            if(m_slotsIcon[j] == 9)
                                            {
                                                specList.Add(j);
                                            }
                                        }


                                        for (int j = 0; j < specList.Count; j++)
                                        {
                                            specialWinStr += specList[j].ToString();
                                            if (j < specList.Count - 1)
                                            {
                                                specialWinStr += "_";
                                            }
                                        }

                                        SplitSpecWinStr(specialWinStr);

                                        if(m_SlotsResult == EM_RewardStyle.noReward)
                                        {
                                            m_SlotsResult =  EM_RewardStyle.SpecialReward;
                                        }
                                        else
                                        {
                                            m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                        }

                                        //特殊能用
                                        m_Speconce = true;


                                    }
                                    // The second '_' field is required on both paths and fills
                                    // m_TurntableScattarList with its comma numbers.
                                    string[] pars = turntableResult[1].Split(',');
                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_TurntableScattarList.Add(int.Parse(pars[j]));
                                    }

                                 
                                }
                                else
                                {
                                    m_IfTurntableScattar = false;
                                    m_IfTurntableFreeSpin = false;
                                    m_TurntableScattarResult = 0;
                                    m_TurntableScattarList.Clear();
                                }

                                break;
                            }
                        case EM_NewPlayType.TurntableScattar2:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_TurntableScattarList.Clear();
                                    string[] turntableResult = playTypeOne[1].Split('_');

                                    m_TurntableScattarResult = int.Parse(turntableResult[0]);
                                    // Uses the same format and threshold as TurntableScattar, but
                                    // the other outcome only clears m_IfTurntableScattar. There is
                                    // no free-spin path and no special result here.
                                    if (m_TurntableScattarResult >= 3 && int.Parse(m_TurntableType) < 3)
                                    {
                                        m_IfTurntableScattar = true;
                                    }
                                    else
                                    {
                                        m_IfTurntableScattar =false;
                                    }
                                    string[] pars = turntableResult[1].Split(',');
                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_TurntableScattarList.Add(int.Parse(pars[j]));
                                    }


                                }
                                else
                                {
                                    m_IfTurntableScattar = false;
                                    m_IfTurntableFreeSpin = false;
                                    m_TurntableScattarResult = 0;
                                    m_TurntableScattarList.Clear();
                                }

                                break;
                            }
                        case EM_NewPlayType.IconWild:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // IconWild data is "positions_icon". Example "8,3_12" appends
                                    // 8 and 3 to m_ChangeWildIndex2, sorts the whole list
                                    // ascending and sets m_ChangeWildIcon2 to 12.
                                    m_IsChangeWild2 = true;

                                    string[] iconWildResult = playTypeOne[1].Split('_');

                                    string[] pars = iconWildResult[0].Split(',');

                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_ChangeWildIndex2.Add(int.Parse(pars[j]));
                                    }

                                    m_ChangeWildIndex2.Sort();

                                    m_ChangeWildIcon2 = int.Parse(iconWildResult[1]);
                                }
                                else
                                {
                                    m_IsChangeWild2 = false;
                                    m_ChangeWildIndex2.Clear();
                                    m_ChangeWildIcon2 = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.IconWild2:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // Parsed exactly like IconWild into the same fields. When both
                                    // appear, the positions accumulate and the later entry sets
                                    // the icon.
                                    m_IsChangeWild2 = true;

                                    string[] iconWildResult = playTypeOne[1].Split('_');

                                    string[] pars = iconWildResult[0].Split(',');

                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_ChangeWildIndex2.Add(int.Parse(pars[j]));
                                    }

                                    m_ChangeWildIndex2.Sort();

                                    m_ChangeWildIcon2 = int.Parse(iconWildResult[1]);
                                }
                                else
                                {
                                    m_IsChangeWild2 = false;
                                    m_ChangeWildIndex2.Clear();
                                    m_ChangeWildIcon2 = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.IconWild3:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // Also shares IconWild's format and fields; only the point
                                    // where the split happens differs.
                                    string[] iconWildResult = playTypeOne[1].Split('_');

                                    m_IsChangeWild2 = true;

                                    string[] pars = iconWildResult[0].Split(',');

                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_ChangeWildIndex2.Add(int.Parse(pars[j]));
                                    }

                                    m_ChangeWildIndex2.Sort();

                                    m_ChangeWildIcon2 = int.Parse(iconWildResult[1]);
                                }
                                else
                                {
                                    
                                    m_IsChangeWild2 = false;
                                    m_ChangeWildIndex2.Clear();
                                    m_ChangeWildIcon2 = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.BigRankWild:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // BigRankWild data uses the "positions_icon" form too but
                                    // writes its own index list and icon.
                                    m_IsBigRankWild = true;

                                    string[] bigRankWildResult = playTypeOne[1].Split('_');

                                    string[] pars = bigRankWildResult[0].Split(',');

                                    for (int j = 0; j < pars.Length; j++)
                                    {
                                        m_BigRankWildIndex.Add(int.Parse(pars[j]));
                                    }

                                    m_BigRankWildIndex.Sort();

                                    m_BigRankWildIcon = int.Parse(bigRankWildResult[1]);
                                }
                                else
                                {
                                    m_IsBigRankWild = false;
                                    m_BigRankWildIndex.Clear();
                                    m_BigRankWildIcon = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.HotSymBol:
                            {
                                //刷新特殊图标
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // HotSymBol data is "time_icon_percent_positions_bonus".
                                    // Example "5_11_0.5_3,8_200" gives time 5, icon 11, percent
                                    // 0.5, positions [3, 8], bonus 200 and m_IfHotSymbolOnce true.
                                    string[] hotSymBolResult = playTypeOne[1].Split('_');

                                    //第一次开始
                                    if (!m_IfHotSymbol)
                                    {
                                        // m_IfHotSymbol is raised on the first non-empty entry and
                                        // never lowered in this method, so the parse below runs
                                        // for every non-empty entry.
                                        m_IfHotSymbol = true;
                                    }

                                    if (m_IfHotSymbol)
                                    {
                                        m_HotSymbolTime = int.Parse(hotSymBolResult[0]);
                                        m_HotSymbolIcon = int.Parse(hotSymBolResult[1]);

                                        m_HotSymbolPos.Clear();
                                        m_HotSymbolBonusPer = float.Parse(hotSymBolResult[2]);
                                        // With an empty position field the bonus is 0, the fifth
                                        // field is not read and m_IfHotSymbolOnce keeps its value.
                                        // The HotSymbol event is sent in both cases.
                                        if (hotSymBolResult[3] == string.Empty)
                                        {
                                            m_HotSymbolBonus = 0;
                                        }
                                        else
                                        {
                                            string[] posInfo = hotSymBolResult[3].Split(',');
                                            for (int j = 0; j < posInfo.Length; j++)
                                            {
                                                m_HotSymbolPos.Add(int.Parse(posInfo[j]));
                                            }

                                            m_HotSymbolBonus = float.Parse(hotSymBolResult[4]);

                                            m_IfHotSymbolOnce = true;
                                        }

                                        //派发Hot信号
                                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HotSymbol, null, null);

                                    }
                                    else
                                    {
                                        m_IfHotSymbolOnce = false;
                                        m_HotSymbolTime =0;
                                        m_HotSymbolBonusPer = 0;
                                        m_HotSymbolIcon = 0;
                                        m_HotSymbolPos.Clear();
                                        m_HotSymbolBonus = 0;
                                    }
                                }
                                else
                                {
                                    // Empty data zeroes the values but keeps m_IfHotSymbol and
                                    // m_IfHotSymbolOnce as they were.
                                    m_HotSymbolTime = 0;
                                    m_HotSymbolBonusPer = 0;
                                    m_HotSymbolIcon = 0;
                                    m_HotSymbolPos.Clear();
                                    m_HotSymbolBonus = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.SpinWin:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // Overwrites the m_FreeBet that freebet set above; SpinWin2
                                    // below does the same thing with the same field.
                                    m_FreeBet = int.Parse(playTypeOne[1]);         
                                }
                                else
                                {
                                    m_FreeBet = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.SpinWin2:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_FreeBet = int.Parse(playTypeOne[1]);
                                }
                                else
                                {
                                    m_FreeBet = 0;
                                }

                                break;
                            }
                        case EM_NewPlayType.ScattarExtra:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // ScattarExtra data is "positions_numbers", both comma lists,
                                    // stored as text.
                                    string[] scattarExtraResult = playTypeOne[1].Split('_');

                                    m_ScattarExtraNum.Clear();
                                    m_ScattarExtraPos.Clear();

                                    string[] scattarExtraPos = scattarExtraResult[0].Split(',');

                                    for (int j = 0; j < scattarExtraPos.Length; j++)
                                    {
                                        m_ScattarExtraPos.Add(scattarExtraPos[j]);
                                    }

                                    string[] scattarExtraNum = scattarExtraResult[1].Split(',');

                                    for (int j = 0; j < scattarExtraNum.Length; j++)
                                    {
                                        // Keys are position strings and values the numbers at the
                                        // same index, so "3,8_2,5" gives {"3": "2", "8": "5"}. The
                                        // dictionary is cleared first, but Dictionary.Add throws
                                        // on a position repeated within one entry, and a number
                                        // list longer than the position list runs past its end.
                                        m_ScattarExtraNum.Add(scattarExtraPos[j], scattarExtraNum[j]);
                                    }
                                }
                                else
                                {
                                    m_ScattarExtraPos.Clear();
                                    m_ScattarExtraNum.Clear();
                                }

                                break;
                            }

                        case EM_NewPlayType.PositionBonus:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // PositionBonus data is "positions_bonus". An empty position
                                    // field turns the bonus off even when the entry itself is not
                                    // empty.
                                    string[] positionBonusStr = playTypeOne[1].Split('_');

                                    m_PositionBonusPos.Clear();
                                    if (positionBonusStr[0] == string.Empty)
                                    {
                                        m_IfPositionBonusOnce = false;
                                        m_PositionBonusBonus = 0f;

                                        m_PositionBonusBonusOne = 0f;
                                    }
                                    else
                                    {
                                        string[] poss = positionBonusStr[0].Split(',');
                                        for (int j = 0; j < poss.Length; j++)
                                        {
                                            m_PositionBonusPos.Add(int.Parse(poss[j]));
                                        }

                                        m_PositionBonusBonus = float.Parse(positionBonusStr[1]);

                                        m_IfPositionBonusOnce = true;

                                        // The total is shared evenly across the positions:
                                        // "2,6,10_300" gives m_PositionBonusBonus 300 and 100 per
                                        // position.
                                        m_PositionBonusBonusOne = m_PositionBonusBonus / m_PositionBonusPos.Count;
                                    }
                                }
                                else
                                {
                                    m_IfPositionBonusOnce = false;
                                    m_PositionBonusPos.Clear();
                                    m_PositionBonusBonus = 0f;
                                    m_PositionBonusBonusOne = 0f;
                                }
                                break;
                            }

                        case EM_NewPlayType.Respin:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_RespinAnim.Clear();
                                    string[] resPinResult = playTypeOne[1].Split('_');

                                    // Respin data is "num_all_moves", where the moves are '|'
                                    // parts of "type-cells". Example "1_3_0-2,7|1-4" gives num 1,
                                    // all 3 and m_RespinAnim {0: [2, 7], 1: [4]}.
                                    m_RespinNum = int.Parse(resPinResult[0]);
                                    m_RespinAll = int.Parse(resPinResult[1]);

                                    //重转为2才动
                                    if (m_RespinNum < 2)
                                    {
                                        // The Respin event with argument 2 goes out only while
                                        // m_RespinNum is below 2, before the moves are parsed.
                                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, 2, null);
                                    }

                                    string[] reSpin = resPinResult[2].Split('|');
                                    for (int j = 0; j < reSpin.Length; j++)
                                    {
                                        int motionType = 0;
                                        List<int> iconsIndex = new List<int>();
                                        string[] oneRespin = reSpin[j].Split('-');
                                        motionType = int.Parse(oneRespin[0]);
                                        string[] icons = oneRespin[1].Split(',');
                                        for (int k = 0; k < icons.Length; k++)
                                        {
                                            iconsIndex.Add(int.Parse(icons[k]));
                                        }


                                        // The dictionary is keyed by move type and cleared at the
                                        // start of this case, so two parts with the same type in
                                        // one entry make Add throw.
                                        m_RespinAnim.Add(motionType, iconsIndex);
                                    }

                                    m_IfRespin = true;
                                }
                                else
                                {
                                    m_IfRespin = false;
                                    m_RespinNum = -1;
                                    m_RespinAll = 0;
                                    m_RespinAnim.Clear();
                                }
                                break;
                            }

                        case EM_NewPlayType.GeniesCollect:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    string[] diamondResult = playTypeOne[1].Split('_');
                                    // GeniesCollect data is "positions_progress_full_flag". An
                                    // empty position field still splits into one empty string, so
                                    // the code tests diamondResult[0] itself instead of the array
                                    // length.
                                    string[] diamondPos = diamondResult[0].Split(',');

                                    //新写进程条数
                                    int nums = (int)(float.Parse(diamondResult[1]));
                                    m_IconFullNum = int.Parse(diamondResult[2]);
                                    m_IfGetMiniGame = (diamondResult[3] == "1" ? true : false);

                                    if (m_IfGetMiniGame)
                                    {
                                        if (diamondResult[0] != string.Empty)
                                        {
                                            // With flag 1, m_IfGetDiamondBonus is chosen when the
                                            // count before this spin plus the new positions
                                            // reaches the full count, and m_IfGetDiamondBonus2
                                            // otherwise; either way the style is upgraded.
                                            // Example: 8 collected, full 10, positions "3,5,9"
                                            // gives 11 and picks the first flag.
                                            if (m_IconNowNum + diamondPos.Length >= m_IconFullNum)
                                            {
                                                m_IfGetDiamondBonus = true;
                                                m_IfGetDiamondBonus2 = false;
                                            }
                                            else
                                            {
                                                m_IfGetDiamondBonus = false;
                                                m_IfGetDiamondBonus2 = true;
                                            }
                                        }
                                        else
                                        {
                                            m_IfGetDiamondBonus = false;
                                            m_IfGetDiamondBonus2 = true;
                                        }

                                        if (m_SlotsResult == EM_RewardStyle.noReward)
                                        {
                                            m_SlotsResult = EM_RewardStyle.SpecialReward;
                                        }
                                        else
                                        {
                                            m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                        }
                                        
                                    }
                                    else
                                    {
                                        m_IfGetDiamondBonus = false;
                                        m_IfGetDiamondBonus2 = false;
                                    }


                                    // Positions are only recorded when the reply's progress
                                    // differs from m_IconNowNum. Then the count goes up by the
                                    // number of positions and wraps once at the full count, so the
                                    // example above ends at 1.
                                    if(m_IconNowNum != nums)
                                    {

                                        if (diamondResult[0] != string.Empty)
                                        {
                                            m_DiamondList.Clear();

                                            for (int j = 0; j < diamondPos.Length; j++)
                                            {
                                                m_DiamondList.Add(int.Parse(diamondPos[j]));
                                            }

                                            m_IfGetDiamond = true;

                                            m_IconNowNum += diamondPos.Length;

                                            if (m_IconNowNum >= m_IconFullNum)
                                            {
                                                m_IconNowNum -= m_IconFullNum;
                                            }
                                        }
                                        else
                                        {
                                            m_IfGetDiamond = false;
                                        }

                                       
                                    }
                                    else
                                    {
                                        m_IfGetDiamond = false;
                                    }
                                    
                                    // m_IconFullNumOld keeps the last non-zero full count. A reply
                                    // with full 0 does not wipe it.
                                    if(m_IconFullNum != 0)
                                    {
                                        m_IconFullNumOld = m_IconFullNum;
                                    }

                                    // This case zeroes m_IconBonus and m_IconColl, which the
                                    // ic_bonus and ic_coll attributes below may set again. An
                                    // empty GeniesCollect entry changes nothing at all.
                                    m_IconBonus = 0;
                                    m_IconColl = 0;
                                }

                                break;
                            }

                        case EM_NewPlayType.WalletBar:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // WalletBar data has seven '_' fields: icon, positions, bonus
                                    // text, count, full, icon bonus and progress. Example
                                    // "5_3,7_50_4_10_250_0" sets icon 5, bonus text "50", full 10
                                    // and m_IconBonus 250, with no pending bonus.
                                    string[] dropStr = playTypeOne[1].Split('_');
                                    m_WalletIcon = int.Parse(dropStr[0]);
                                    m_WalletIconBonus = dropStr[2];

                                    int nums = (int)(float.Parse(dropStr[3]));

                                    //获取当前进度
                                    int dropCollectGo = (int)(float.Parse(dropStr[6]));
                                    // A positive progress value, read from the seventh field and
                                    // truncated, marks a pending bonus and becomes m_IconColl.
                                    if (dropCollectGo > 0)
                                    {
                                        //当前进度大于0  ，包括新的小游戏
                                        m_IconColl = dropCollectGo;
                                        m_IfGetDiamondBonus = true;
                                    }
                                    else
                                    {
                                        m_IconColl = 0;
                                        m_IfGetDiamondBonus = false;
                                    }

                                    // The position list is refreshed when the count changed or a
                                    // bonus is pending, and m_IconNowNum then takes the reply's
                                    // count directly, with no wrap. In the example a previous
                                    // count other than 4 gives m_DiamondList [3, 7] and
                                    // m_IconNowNum 4.
                                    if (m_IconNowNum != nums)
                                    {
                                        m_DiamondList.Clear();
                                        string[] dropTypeOne = dropStr[1].Split(',');

                                        for (int j = 0; j < dropTypeOne.Length; j++)
                                        {
                                            m_DiamondList.Add(int.Parse(dropTypeOne[j]));
                                        }

                                        m_IfGetDiamond = true;

                                        m_IconNowNum = nums;
                                    }
                                    else if (m_IfGetDiamondBonus)
                                    {
                                        m_DiamondList.Clear();
                                        string[] dropTypeOne = dropStr[1].Split(',');

                                        for (int j = 0; j < dropTypeOne.Length; j++)
                                        {
                                            m_DiamondList.Add(int.Parse(dropTypeOne[j]));
                                        }

                                        m_IfGetDiamond = true;

                                        m_IconNowNum = nums;
                                    }
                                    else
                                    {
                                        m_IfGetDiamond = false;
                                    }


                                    // The full count is set after the list logic, and a non-zero
                                    // value is kept in m_IconFullNumOld. An empty WalletBar entry
                                    // changes nothing.
                                    m_IconFullNum = int.Parse(dropStr[4]);

                                    if (m_IconFullNum != 0)
                                    {
                                        m_IconFullNumOld = m_IconFullNum;
                                    }

                                    m_IconBonus = float.Parse(dropStr[5]);
                                }
                                



                                break;
                            }

                        case EM_NewPlayType.NtoNWild:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_IfNtoNWild = true;
                                    m_NtoNWildStartPos.Clear();
                                    m_NtoNWildEndPos.Clear();

                                    // NtoNWild data is "starts_ends", two comma lists kept in
                                    // order: "2,5_12,15" gives starts [2, 5] and ends [12, 15].
                                    string[] ntoNWildInfo = playTypeOne[1].Split('_');

                                    string[] ntoNWildPosStart = ntoNWildInfo[0].Split(',');

                                    for (int j = 0; j < ntoNWildPosStart.Length; j++)
                                    {
                                        m_NtoNWildStartPos.Add(int.Parse(ntoNWildPosStart[j]));
                                    }

                                    ntoNWildPosStart = ntoNWildInfo[1].Split(',');

                                    for (int j = 0; j < ntoNWildPosStart.Length; j++)
                                    {
                                        m_NtoNWildEndPos.Add(int.Parse(ntoNWildPosStart[j]));
                                    }
                                }
                                else
                                {
                                    m_IfNtoNWild = false;
                                    m_NtoNWildStartPos.Clear();
                                    m_NtoNWildEndPos.Clear();
                                }

                                break;
                            }
                        case EM_NewPlayType.OneJackPot:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // OneJackPot data is "go_all_minor,major,mega", optionally
                                    // followed by a collect field and then "type_value".
                                    string[] jackPotResult = playTypeOne[1].Split('_');

                                    m_NowMission.OneJackPotGo = int.Parse(jackPotResult[0]);
                                    m_NowMission.OneJackPotAll = int.Parse(jackPotResult[1]);

                                    // m_JackPotOld gets the minor, major and mega values from
                                    // before this reply, in that order, before the new ones
                                    // overwrite them.
                                    m_JackPotOld.Clear();
                                    m_JackPotOld.Add(m_NowMission.OneJackPotMinor);
                                    m_JackPotOld.Add(m_NowMission.OneJackPotMajor);
                                    m_JackPotOld.Add(m_NowMission.OneJackPotMega);

                                    string[] bonusInfo = jackPotResult[2].Split(',');
                                    m_NowMission.OneJackPotMinor = float.Parse(bonusInfo[0]);
                                    m_NowMission.OneJackPotMajor = float.Parse(bonusInfo[1]);
                                    m_NowMission.OneJackPotMega = float.Parse(bonusInfo[2]);

                                    //OneJackPot收集
                                    if (jackPotResult.Length > 3 && jackPotResult[3] != string.Empty)
                                    {
                                        m_IfOneJackPotCollect = true;
                                        bonusInfo = jackPotResult[3].Split(',');
                                        for (int j = 0; j < bonusInfo.Length; j++)
                                        {
                                            string[] posInfo = bonusInfo[j].Split('-');
                                            m_OneJackPotPos.Add(int.Parse(posInfo[0]),int.Parse(posInfo[1]));
                                        }
                                    }
                                    else
                                    {
                                        m_IfOneJackPotCollect = false;
                                        m_OneJackPotPos.Clear();
                                    }

                                    //OneJackPot得奖
                                    if (jackPotResult.Length > 4)
                                    {
                                        m_IfOneJackPotBonus = true;
                                        m_OneJackPotBonusType = int.Parse(jackPotResult[4]);
                                        m_OneJackPotBonusValue = double.Parse(jackPotResult[5]);

                                        m_JackPotOld[m_OneJackPotBonusType - 1] = m_OneJackPotBonusValue;
                                    }
                                    else
                                    {
                                        m_IfOneJackPotBonus = false;
                                        m_OneJackPotBonusType = 0;
                                        m_OneJackPotBonusValue = 0;
                                    }
                                }

                                break;
                            }
                        case EM_NewPlayType.DragonsBar:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_DragonsData.Clear();
                                    m_DragonsPosList.Clear();
                                    m_IsDragons = false;
                                    m_DragonsBonus = 0;
                                    m_DragonsShowBonus = 0;
                                    // DragonsBar data is "entries|positions|show|bonus", with
                                    // entries "index_all_go_bet". Example
                                    // "2_10_4_1.5|7,12|300|600" stores index 2, marks dragons at
                                    // [7, 12] and sets show 300 and bonus 600.
                                    string[] dragonsResult = playTypeOne[1].Split('|');
                                    string[] dragonsInfo = dragonsResult[0].Split(',');

                                    foreach (string tmpInfo in dragonsInfo)
                                    {
                                        DragonsData tmpDragonsData = new DragonsData();
                                        string[] tmpAllInfo = tmpInfo.Split('_');
                                        tmpDragonsData.DragonsIndex = int.Parse(tmpAllInfo[0]);
                                        tmpDragonsData.DragonsAll = int.Parse(tmpAllInfo[1]);
                                        tmpDragonsData.DragonsGo = int.Parse(tmpAllInfo[2]);
                                        tmpDragonsData.DragonsBet = float.Parse(tmpAllInfo[3]);
                                        // Entries are keyed by their index and the dictionary is
                                        // cleared first, so a repeated index within one entry
                                        // makes Add throw.
                                        m_DragonsData.Add(int.Parse(tmpAllInfo[0]), tmpDragonsData);
                                    }
                                    if (dragonsResult[1] != string.Empty)
                                    {
                                        dragonsInfo = dragonsResult[1].Split(',');
                                        for (int j = 0; j < dragonsInfo.Length; j++)
                                        {
                                            m_DragonsPosList.Add(int.Parse(dragonsInfo[j]));
                                        }
                                        if (m_DragonsPosList.Count > 0)
                                        {
                                            m_IsDragons = true;
                                        }
                                    }
                                    m_DragonsShowBonus = float.Parse(dragonsResult[2]);
                                    m_DragonsBonus = float.Parse(dragonsResult[3]);
                                }
                                else
                                {
                                    m_DragonsData.Clear();
                                    m_DragonsPosList.Clear();
                                    m_IsDragons = false;
                                    m_DragonsBonus = 0;
                                    m_DragonsShowBonus = 0;
                                }
                                break;
                            }
                        case EM_NewPlayType.IndiaAllJackPot:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // IndiaAllJackPot data is the jackpot values, optionally
                                    // followed by "_type_bonus". With a win, m_JackPotOld gets the
                                    // values from before this reply; without one it keeps its
                                    // earlier content.
                                    string[] indiaAllJackPot = playTypeOne[1].Split('_');
                                    if (indiaAllJackPot.Length > 1)
                                    {
                                        string[] jackPotBonus = indiaAllJackPot[0].Split(',');
                                        m_JackPotOld.Clear();
                                        for (int j = 0; j < jackPotBonus.Length; j++)
                                        {
                                            m_JackPotOld.Add(m_NowMission.AllJackPot[j]);
                                            m_NowMission.AllJackPot[j] = double.Parse(jackPotBonus[j]);
                                        }
                                        m_NowMission.AllJackPotType = int.Parse(indiaAllJackPot[1]);
                                        m_NowMission.AllJackPotBonus = double.Parse(indiaAllJackPot[2]);

                                        // The won slot in the old list shows the paid amount.
                                        // Example "100,500,2000_3_2000" replaces AllJackPot and
                                        // sets m_JackPotOld[2] to 2000. m_NowMission.AllJackPot
                                        // must already have a slot for each listed value.
                                        m_JackPotOld[m_NowMission.AllJackPotType - 1] = m_NowMission.AllJackPotBonus;
                                    }
                                    else
                                    {
                                        string[] jackPotBonus = indiaAllJackPot[0].Split(',');
                                        for (int j = 0; j < jackPotBonus.Length; j++)
                                        {
                                            m_NowMission.AllJackPot[j] = double.Parse(jackPotBonus[j]);
                                        }
                                        m_NowMission.AllJackPotType = 0;
                                        m_NowMission.AllJackPotBonus = 0;
                                    }
                                }
                                break;
                            }
					case EM_NewPlayType.AllJackPotDia:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // AllJackPotDia is replaced with the comma numbers; empty data
                                    // leaves it as it was.
                                    m_NowMission.AllJackPotDia.Clear();
                                    string[] jackPotDiaInfo = playTypeOne[1].Split(',');
                                    for (int j = 0; j < jackPotDiaInfo.Length; j++)
                                    {
                                        m_NowMission.AllJackPotDia.Add(int.Parse(jackPotDiaInfo[j]));
                                    }
                                }
                              
                                break;
                            }
                        case EM_NewPlayType.TimeBar:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    // TimeBar data has four or seven '_' fields. Example
                                    // "30_1_4_10_5_2_7" gives time 30, type 1, go 4, all 10,
                                    // m_TimeBarBonusC 5 - 2 = 3, m_TimeBarBonusT 7 and
                                    // m_TimeBarBonusAll 5.
                                    string[] timeBarResult = playTypeOne[1].Split('_');
                                    m_TimeBarTime = int.Parse(timeBarResult[0]);
                                    m_TimeBarType = int.Parse(timeBarResult[1]);
                                    m_TimeBarGo = int.Parse(timeBarResult[2]);
                                    m_TimeBarAll = int.Parse(timeBarResult[3]);
                                    if (timeBarResult.Length > 4)
                                    {
                                        m_TimeBarBonusC = int.Parse(timeBarResult[4]) - int.Parse(timeBarResult[5]);
                                        m_TimeBarBonusT = int.Parse(timeBarResult[6]);
                                        m_TimeBarBonusAll = int.Parse(timeBarResult[4]);
                                    }
                                    else
                                    {
                                        m_TimeBarBonusC = 0;
                                        m_TimeBarBonusT = 0;
                                        m_TimeBarBonusAll = 0;
                                    }
                                }
                                break;
                            }
                        case EM_NewPlayType.FreeSpinTurn:
                            {
                                if (playTypeOne[1] != string.Empty)
                                {
                                    m_FreeSpinTurnReSult.Clear();
                                    m_FreeSpinTurnTimes.Clear();
                                    m_IfFreeSpinTurn = true;
                                    // FreeSpinTurn data is "time_times_index_results". Example
                                    // "2_1,2,3_1_10,20,30" gives m_FreeSpinTurnTimes [1, 2, 3] and
                                    // m_FreeSpinTurnReSult [20, 10, 30].
                                    string[] tmStr = playTypeOne[1].Split('_');
                                    m_FreeSpinTurnTime = int.Parse(tmStr[0]);
                                    string[] tmStr2 = tmStr[1].Split(',');
                                    for (int j = 0; j < tmStr2.Length; j++)
                                    {
                                        m_FreeSpinTurnTimes.Add(int.Parse(tmStr2[j]));
                                    }
                                    int restult = int.Parse(tmStr[2]);

                                    List<string> tmStr3 = new List<string>();
                                    tmStr2 = tmStr[3].Split(',');
                                    for (int j = 0; j < tmStr2.Length; j++)
                                    {
                                        tmStr3.Add(tmStr2[j]);
                                    }
                                    // The result at the chosen index goes first, and the rest
                                    // follow in their original order without it.
                                    m_FreeSpinTurnReSult.Add(int.Parse(tmStr3[restult]));
                                    tmStr3.RemoveAt(restult);
                                    for (int j = 0; j < tmStr3.Count; j++)
                                    {
                                        m_FreeSpinTurnReSult.Add(int.Parse(tmStr3[j]));
                                    }

                                    //发送全屏动画
                                    m_IsNewFreeSpin = true;
                                    m_IsNewFreeSpin2 = true;
                                    string specialWinStr = "0,13,";
                                    List<int> specList = new List<int>();

                                    // Scatter cells of the final grid become the synthetic
                                    // special's positions, built and applied the same way as in
                                    // TurntableScattar.
                                    for (int j = 0; j < m_slotsIcon.Count; j++)
                                    {
                                        if (m_slotsIcon[j] == (int)EM_SoltsIconInfo.icon_scattee)
                                        {
                                            specList.Add(j);
                                        }
                                    }


                                    for (int j = 0; j < specList.Count; j++)
                                    {
                                        specialWinStr += specList[j].ToString();
                                        if (j < specList.Count - 1)
                                        {
                                            specialWinStr += "_";
                                        }
                                    }

                                    SplitSpecWinStr(specialWinStr);

                                    if (m_SlotsResult == EM_RewardStyle.noReward)
                                    {
                                        m_SlotsResult = EM_RewardStyle.SpecialReward;
                                    }
                                    else
                                    {
                                        m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                    }

                                    //特殊能用
                                    m_Speconce = true;
                                
                                }
                                break;
                            }


                    }
                }
            }

            //Little Bonus Game
            if (slotsResultNode.Attributes["littlebonus"] != null)
            {
                m_SpinBonusNum = 0;
                m_SpinBonus.Clear();
                // littlebonus is "key|values|count", and the key becomes the single entry of
                // m_SpinBonus.
                string[] roundStr = slotsResultNode.Attributes["littlebonus"].Value.Split('|');

                string[] tlbCount = roundStr[1].Split(',');
                List<int> tmpBonus = new List<int>();

                //微型游戏一次
                if (int.Parse(roundStr[2]) != 1)
                {
                    for (int i = 0; i < tlbCount.Length; i++)
                    {
                        tmpBonus.Add(int.Parse(tlbCount[i]));
                    }

                    m_SpinBonus.Add(int.Parse(roundStr[0]), tmpBonus);
                    m_SpinBonusNum = int.Parse(roundStr[2]);
                }
                //微型游戏3次
                else if (tlbCount.Length == 3)
                {
                    tmpBonus.Add(int.Parse(tlbCount[0]));
                    tmpBonus.Add(int.Parse(tlbCount[1]));
                    tmpBonus.Add(int.Parse(tlbCount[2]));

                    m_SpinBonus.Add(int.Parse(roundStr[0]), tmpBonus);
                }
                else
                {
                    m_SpinBonus.Clear();
                }

                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
            }
            else
            {
                m_SpinBonus.Clear();
            }



            //监测JackPot转轮游戏//P1P2P3P4
            if (slotsResultNode.Attributes["isJackpot"] != null)
            {
                
                // isJackpot is "positions|entries", with each entry "id_go_all_value_bonus". The
                // second part is required.
                string[] tlbCount = slotsResultNode.Attributes["isJackpot"].Value.Split('|');

                string[] jackPotCount = tlbCount[0].Split(',');

                m_JackPotPosData.Clear();
                m_IsJackPot = false;
                // An empty position part still splits into one empty string, so that case is
                // tested to keep m_IsJackPot false with no positions.
                if (jackPotCount.Length > 0 && jackPotCount[0] != string.Empty)
                {
                    m_IsJackPot = true;

                    for (int i = 0; i < jackPotCount.Length; i++)
                    {
                        m_JackPotPosData.Add(int.Parse(jackPotCount[i]));
                    }
                }

                m_JackPotData.Clear();

                string[] tlbCount2 = tlbCount[1].Split(',');

                foreach (string tmp in tlbCount2)
                {
                    JackPotData tmpJackPotData = new JackPotData();

                    string[] tmpSSStr = tmp.Split('_');
                    // Example entry "1_3_10_500_0" stores key 1 with go 3, all 10, value 500 and
                    // bonus 0.
                    tmpJackPotData.JackPotGo = int.Parse(tmpSSStr[1]);
                    tmpJackPotData.JackPotAll = int.Parse(tmpSSStr[2]);
                    tmpJackPotData.JackPotValue = float.Parse(tmpSSStr[3]);
                    tmpJackPotData.JackPotBonus = float.Parse(tmpSSStr[4]);
                    m_JackPotData.Add(int.Parse(tmpSSStr[0]), tmpJackPotData);
                }
            }
            else
            {
                m_IsJackPot = false;
                m_JackPotPosData.Clear();
                m_JackPotData.Clear();
            }

            if (slotsResultNode.Attributes["isVampire"] != null)
            {
                m_ChangeIconList.Clear();

                // isVampire is comma pairs "a_b" keyed by the first number: "4_10,9_12" gives {4:
                // 10, 9: 12}. The map is cleared first, so a repeated first number makes Add
                // throw.
                string[] vampireStr = slotsResultNode.Attributes["isVampire"].Value.Split(',');

                for(int i=0;i<vampireStr.Length;i++)
                {
                    string[] tmpIconSel = vampireStr[i].Split('_');
                    m_ChangeIconList.Add(int.Parse(tmpIconSel[0]), int.Parse(tmpIconSel[1]));
                }
            }
            else
            {
                m_ChangeIconList.Clear();
            }

            if (slotsResultNode.Attributes["ic_nums"] != null)
            {
                // The previous non-zero full count moves to m_IconFullNumOld before ic_nums
                // replaces it. The ic_* attributes are read after the play entries, so they
                // override what GeniesCollect or WalletBar wrote.
                if (m_IconFullNum != 0)
                {
                    m_IconFullNumOld = m_IconFullNum;
                }
                m_IconFullNum = int.Parse(slotsResultNode.Attributes["ic_nums"].Value);
            }
            //Icon填充钱
            if (slotsResultNode.Attributes["ic_bonus"] != null)
            {
                m_IconBonus = float.Parse(slotsResultNode.Attributes["ic_bonus"].Value);
            }
            //Icon进度条
            if (slotsResultNode.Attributes["ic_coll"] != null)
            {
                // A positive ic_coll marks a pending bonus and becomes m_IconColl. Zero or less
                // clears both.
                int iconNum = int.Parse(slotsResultNode.Attributes["ic_coll"].Value);

                if (iconNum > 0)
                {
                    m_IconColl = iconNum;
                    m_IfGetDiamondBonus = true;
                }
                else
                {
                    m_IconColl = 0;
                    m_IfGetDiamondBonus = false;
                }
            }
            //获得Icon展示
            if (slotsResultNode.Attributes["ic_num"] != null)
            {

                // When ic_num differs from m_IconNowNum, or a bonus is pending, the cells holding
                // icon value 16 in the final grid become m_DiamondList and the count takes ic_num.
                // Example: previous count 2, ic_num "3" and 16 at cells 4 and 11 give [4, 11] and
                // count 3.
                int giftSpinNum =int.Parse(slotsResultNode.Attributes["ic_num"].Value);


                if (m_IconNowNum != giftSpinNum)
                {
                    m_DiamondList.Clear();
                    for (int j = 0; j < m_slotsIcon.Count; j++)
                    {
                        if (m_slotsIcon[j] == 16)
                        {
                            m_DiamondList.Add(j);
                        }
                    }

                    m_IfGetDiamond = true;

                    m_IconNowNum = giftSpinNum;
                }
                else if (m_IfGetDiamondBonus)
                {
                    m_DiamondList.Clear();
                    for (int j = 0; j < m_slotsIcon.Count; j++)
                    {
                        if (m_slotsIcon[j] == 16)
                        {
                            m_DiamondList.Add(j);
                        }
                    }

                    m_IfGetDiamond = true;

                    m_IconNowNum = giftSpinNum;
                }
                else
                {
                    m_IfGetDiamond = false;
                }


               
            }

            // The spin achievement is added once for each result reply. Clearing
            // m_IsMoneyNotCanSpin marks the spin as accepted.
            m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.Spin100);
            m_IsMoneyNotCanSpin = false;
        }
        else
        {
            //末知错误，则吧按钮换回成开始状态
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, 0, null);
            //如果获取的XML文件是空的，则还原luaCoin
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint > V_PlayCost&&V_FreeSpinNum == 0)
            {
                // The play cost goes to F_ChangePlayerPoint only when current points exceed
                // V_PlayCost and no free spins are counted. Example: 5000 points and cost 100 pass
                // 100; with V_FreeSpinNum 3 nothing is passed.
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint((long)V_PlayCost);
            }

            // The grid is still filled, by stuffSlotsIcon2, so listeners have icons to show.
            // m_IsMoneyNotCanSpin is raised, the opposite of the success path.
            stuffSlotsIcon2();
            m_IsMoneyNotCanSpin = true;
        }


        // slotsResultOk goes out after both branches, once every field for this reply is written.
        // Only the early return for an unarmed call skips it.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsResultOk, null, null);
    }
}
