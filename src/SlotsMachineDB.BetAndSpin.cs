/*
 * Caches the slot machine's spin state, exposes it through properties, and drives bet changes and
 * spin-related server requests. Bet changes update the line count or the multiplier (the
 * multiplier comes from the level data), and each one then calls costNeedUseInfo. Each request
 * posts a hashtable and names a callback; the callbacks parse XML into fields through the shared
 * m_xmlDoc and raise an event once the fields are set. Several boolean getters clear their flag
 * when read, so each signal is seen only once. F_RandFromServer runs InitSlotsLine first, then
 * passes a built-in tutorial result to RandResult_CallBack or posts a "spin" request.
 */
using System;
using System.Collections.Generic;
using System.Xml;
/// <summary>
/// 机台信息缓存器
/// </summary>
public partial class SlotsMachineDB : DataBase
{
    public bool V_MoneyNotEnough
    {
        set { m_MoneyNotEnough = value; }
        get { return m_MoneyNotEnough; }

    }
    public bool V_SendCoinWithoutBuy
    {
        set { m_SendCoinWithoutBuy = value; }
        get { return m_SendCoinWithoutBuy; }
    }

    /// <summary>
    /// 中奖动画
    /// </summary>
    public List<int> V_RewardBoxAnim { get { return m_RewardBoxAnim; } set { m_RewardBoxAnim = value; } }
    /// <summary>
    /// These getters return the stored list itself, so a caller that adds to or clears the returned
    /// list changes this object's state directly.
    /// </summary>
    public List<int> V_RewardIconAnim { get { return m_RewardIconAnim; } set { m_RewardIconAnim = value; } }
    public List<int> V_RewardIconAnimFather { get { return m_RewardIconAnimFather; } set { m_RewardIconAnimFather = value; } }//动画所在列数
    public List<int> V_RewardLongIconAnim { get { return m_RewardLongIconAnim; } set { m_RewardLongIconAnim = value; } }//长符号列

    //字段
    #region 字段
    public int V_IconColl { get { return m_IconColl; } }
    public int V_IconNowNum { get { return m_IconNowNum; } set { m_IconNowNum = value; } }
    public int V_IconFullNum { get { return m_IconFullNum; } }
    public int V_IconFullNumOld { get { return m_IconFullNumOld; } set{ m_IconFullNumOld=value;} }

   public int V_WalletIcon { get { return m_WalletIcon; } }
   public string V_WalletIconBonus { get { return m_WalletIconBonus; } }
    public List<int> V_RevealList { get { return m_RevealList; } }
    /// <summary>
    /// Reads Count without a check, so m_RevealList must be assigned before this is read;
    /// V_MiddleBigIconListCount below has the same rule for its list.
    /// </summary>
    public int V_RevealListCount { get { return m_RevealList.Count; } }
    public string V_RevealIconIndex { get { return m_RevealIconIndex; } }
    public List<string> V_MiddleBigIconList { get { return m_MiddleBigIconList; } }
    public int V_MiddleBigIconListCount { get { return m_MiddleBigIconList.Count; } }
    public bool V_IfMiddleBigIconEvent { get { return m_IfMiddleBigIconEvent; } }
    public List<int> V_FreeSpinAddList { get { return m_FreeSpinAddList; } }
    public int V_FreeSpinAddNum { get { return m_FreeSpinAddNum; } }
    public bool V_IfFreeSpinAdd { get { return m_IfFreeSpinAdd; } }
    public float V_IconBonus { get { return m_IconBonus; } }
    public int v_MutilWild { get { return m_MutliWild; } }
    public int V_MutliHighValue { get { return m_MutliHighValue; } }
    public Dictionary<int, List<int>> v_SpinBonus { get { return m_SpinBonus; } set { m_SpinBonus = value; } }
    public Dictionary<int, List<string>> V_Imgs { get { return m_Imgs; } set { m_Imgs = value; } }
    public int v_SpinBonusNum { get { return m_SpinBonusNum; } set { m_SpinBonusNum = value; } }

    public bool V_IfGetDiamond { get { return m_IfGetDiamond; } set { m_IfGetDiamond = value; } }
    public bool V_IfGetDiamondBonus { get { return m_IfGetDiamondBonus; } set { m_IfGetDiamondBonus = value; } }
    public bool V_IfGetDiamondBonus2 { get { return m_IfGetDiamondBonus2; } set { m_IfGetDiamondBonus2 = value; } }
    public bool V_IfGetMiniGame { get { return m_IfGetMiniGame; } set { m_IfGetMiniGame = value; } }
    public List<int> V_DiamondList { get { return m_DiamondList; } }
    public bool V_IfDoubleGame { get { return m_IfDoubleGame; } set { m_IfDoubleGame = value; } }
    public bool V_IfFreeSpinTurn { get { return m_IfFreeSpinTurn; } set { m_IfFreeSpinTurn = value; } }
    public int V_FreeSpinTurnTime { get { return m_FreeSpinTurnTime; } set { m_FreeSpinTurnTime = value; } }
    public List<int> V_FreeSpinTurnTimes { get { return m_FreeSpinTurnTimes; } set { m_FreeSpinTurnTimes = value; } }
    public List<int> V_FreeSpinTurnReSult { get { return m_FreeSpinTurnReSult; } set { m_FreeSpinTurnReSult = value; } }
    public long V_DoubleGameValue { get { return m_DoubleGameValue; } set { m_DoubleGameValue = value; } }
    public bool V_DoubleGameResult { get { return m_DoubleGameResult; } set { m_DoubleGameResult = value; } }
    public int V_FreeBet { get { return m_FreeBet; } set { m_FreeBet = value; } }
    //彩蛋界面的倍数
    public int V_Multiply { get { return m_Multiply; } }
    public Dictionary<int, int> V_ChangeIcon { get { return m_ChangeIconList; } }

        public int V_AutoSpinNum { get { return m_AutoSpinNum; } set { m_AutoSpinNum = value; } }
    #endregion
    
    public int V_IfFirstTop { get { return m_IfFirstTop; } set { m_IfFirstTop = value; } }
    public bool V_IfTopFreeSpin { get { return m_IfTopFreeSpin; } set { m_IfTopFreeSpin = value; } }
    public bool V_IfTopFiveOfAKind { get { return m_IfTopFiveOfAKind; } set { m_IfTopFiveOfAKind = value; } }
    public bool V_IfTopBigWin { get { return m_IfTopBigWin; } set { m_IfTopBigWin = value; } }
    public bool V_IfTopRace { get { return m_IfTopRace; } set { m_IfTopRace = value; } }
    public bool V_IfTopLevel { get { return m_IfTopLevel; } set { m_IfTopLevel = value; } }

    /// <summary>
    /// 剩余免费旋转
    /// </summary>
    public int V_FreeSpinNum { get { return m_NowMission.FreeTime; } }
    /// <summary>
    /// all
    /// </summary>
    public int V_FreeSpinAll { get { return m_NowMission.FreeAll; } set {m_NowMission.FreeAll=value; } }
    public float V_FreeSpinBonusAll { get { return m_NowMission.FreeBonusAll; } set { m_NowMission.FreeBonusAll = value; } }
    public bool V_IsNewFreeSpin
    {
        // Returns true once and clears m_IsNewFreeSpin. V_IsNewFreeSpin2 reads the same flag
        // without clearing it, so reading it after this getter returned true gives false.
        get
        {
            if (m_IsNewFreeSpin)
            {
                m_IsNewFreeSpin = false;
                return true;
            }
            return false;
        }
    }

    public bool V_IsNewFreeSpin3
    {
        // Reads m_IsNewFreeSpin2, a separate flag from the one behind V_IsNewFreeSpin and
        // V_IsNewFreeSpin2, and leaves it set.
        get
        {
            if (m_IsNewFreeSpin2)
            {
                return true;
            }
            return false;
        }
    }

    public bool V_IsNewFreeSpin2
    {
        get
        {
            return m_IsNewFreeSpin;
        }

    }

    public bool V_IsSellectFreeSpin { get { return m_IsSellectFreeSpin; } set { m_IsSellectFreeSpin = value; } }
    public List<int> V_SellectFreeSpinIndex { get { return m_SellectFreeSpinIndex; } set { m_SellectFreeSpinIndex = value; } }
    public List<int> V_SellectFreeSpinBonus { get { return m_SellectFreeSpinBonus; } set { m_SellectFreeSpinBonus = value; } }
    public List<int> V_SellectFreeSpinNum { get { return m_SellectFreeSpinNum; } set { m_SellectFreeSpinNum = value; } }

    /// <summary>
    /// new Free Spin
    /// </summary>
    public int V_NewFreeSpin { get { return m_FreeNewNum; } }
    /// <summary>
    /// in free spin
    /// </summary>
    public bool V_InFreeSpin { get { return m_InFreeSpin; } }
    public bool V_SpinInFreeSpin {
        get { return m_SpinInFreeSpin; }
        set {
            m_SpinInFreeSpin = value;
        }
    }
    /// <summary>
    /// End Free Spin
    /// </summary>
    public bool V_FirstEndFreeSpin { get { return m_IsEndFreeSpin; } set { m_IsEndFreeSpin = value; } }
    public bool V_FirstEndFreeSpin2 { get { return m_IsEndFreeSpin2; } set { m_IsEndFreeSpin2 = value; } }
    /// <summary>
    /// 特殊的固定列出奖(Row)
    /// </summary>
    public bool V_Speconce { get { return m_Speconce; } set { m_Speconce = value; } }
    /// <summary>
    /// first freespin
    /// </summary>
    public bool V_IsStartFreeSpin { get { return m_IsStartFreeSpin; } }

    public MissionDB.MissionInfo V_NowMission { get { return m_NowMission; } }


    /// <summary>
    /// is mini game need show
    /// </summary>
    public bool V_IsLeftMiniGame
    {
        // Returns true once per start and clears the flag. It also sets m_NowMission.MiniGame to
        // 0, so V_MiniGameNum reads 0 after this returns true.
        get
        {
            if (m_IsStartMiniGame)
            {
                m_IsStartMiniGame = false;
                m_NowMission.MiniGame = 0;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Mini Game btn
    /// </summary>
    public int V_MiniGameNum { get { return m_NowMission.MiniGame; } }
    /// <summary>
    /// is max icon need show
    /// </summary>
    public bool V_IsMaxIconShow
    {
        // Returns true once and then clears the flag, so only the first reader after it is set
        // sees the max-icon signal.
        get
        {
            if (m_IsMaxNumIconShow)
            {
                m_IsMaxNumIconShow = false;
                return true;
            }
            return false;
        }
    }

    //结算界面使用
    public int V_EndFreeAllNum { get { return m_FreeEndAllNum; } }
    public float V_EndFreeWin { get { return m_FreeEndWin; } }

    //连线相关
    public float V_SelMult { get { return m_selMult; } }

    //事件触发使用
    public int V_SpeWinNum { get { return m_speLine.Count; } }
    public float V_PlayCost { get { return m_cost; } }
    public float V_LastWin { get { return m_lastWin; } set { m_lastWin = value; } }
    //每次spin获得线的数量
    public int V_SelectRuleNum { get { return m_lineNum; } }
    public int V_WinRuleNum { get { return m_winLine.Count; } }
    public int V_WinRuleBonus { get { return m_winLineBonus.Count; } }
    public EM_RewardStyle V_RewardStyle { get { return m_SlotsResult; } set { m_SlotsResult = value; } }

    //检测是否已经钱不够
    public bool V_NotEnoughMoney { get { return m_IsMoneyNotCanSpin; } }

    /// <summary>
    /// Builds a comma-separated string of the icon ids in column rowNum. m_slotsIcon holds all
    /// columns in one flat list, so the column's start is the sum of the sizes of the columns
    /// before it. Example: m_IconEachRow {3,4,3} and rowNum 2 give a start of 7, and the result is
    /// m_slotsIcon[7], [8] and [9] joined with commas.
    /// </summary>
    public string F_GetSlotsRowInfo(int rowNum)
    {
        if (rowNum < 0 || rowNum >= m_RowCount)
        {
            // An out-of-range column logs an error and returns m_IconInRowCount copies of -1, for
            // example "-1,-1,-1" when it is 3. The count comes from m_IconInRowCount, not from any
            // column's own size.
            Debuger.LogError("老虎机列信息超出范围，请检查调用位置");
            string temp_Result_new = string.Empty;
            for (int i = 0; i < m_IconInRowCount; i++)
            {
                if (i < m_IconInRowCount - 1)
                {
                    temp_Result_new = temp_Result_new + "-1,";
                }
                else
                {
                    temp_Result_new = temp_Result_new + "-1";
                }
            }
            return temp_Result_new;
        }

        int iconNum = 0;
        for (int i = 0; i < rowNum; i++)
        {
            iconNum += m_IconEachRow[i];
        }

        string temp_Result = string.Empty;
        // A comma follows every icon except the last, so the string has no trailing separator.
        for (int i = 0; i < m_IconEachRow[rowNum]; i++)
        {
            if(i<m_IconEachRow[rowNum]-1)
                temp_Result+=m_slotsIcon[iconNum+i]+",";
            else
                temp_Result +=m_slotsIcon[iconNum+i];
        }
        return temp_Result;
    }

    /// <summary>
    /// 排出指定除外的roll
    /// </summary>
    bool HasSameIcon(int IconId)
    {
        // Scans the current spin result linearly and returns true as soon as any position holds
        // IconId.
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if (m_slotsIcon[i] == IconId)
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// 根据外部需求创建一个符合要求的随机数
    /// </summary>
    public int F_GetRandomSlotsIcon(int RowNum= 0, int Pos = 0)
    {
        // Chooses an icon for column RowNum at position Pos. The ThreeThreeThree panel uses a
        // derived pattern for columns 1 to 3, and every other case draws at random from the
        // allowed icons.
        int slotIcon = 0;

        if (m_SlotPanel == EM_SlotPanelType.ThreeThreeThree && RowNum >= 1 && RowNum <= 3)
        {
            // Pos is split into a row within the column (remainder) and a block number (quotient),
            // using that column's icon count.
            int remainder=Pos  % m_IconEachRow[RowNum];
            int quotient=Pos / m_IconEachRow[RowNum]; 

            if(RowNum==1&&remainder==0)
            {
                // Position 0 of column 1 clears the saved bases, so a new sequence starts there.
                // Column 1's block start must be generated before columns 2 and 3 use that
                // quotient, because they read m_OldRandIcon[quotient].
                if(Pos==0)
                {
                    m_OldRandIcon.Clear();
                }

                // UnityEngine.Random.Range with int arguments excludes the upper bound, so the
                // index is 0, 1 or 2. After index*3+56 it becomes 56, 59 or 62, and show[2] of
                // that long-icon entry is saved as the base.
                int index= UnityEngine.Random.Range(0,3);
                index=index*3+56;
                m_OldRandIcon.Add(int.Parse(m_CanShowLongIcon[index].show[2]));
                slotIcon=int.Parse(m_CanShowLongIcon[index].show[2]);

            }
            else
            {
                // Example: base 10, m_IconInRowCount 3, column 2, Pos 4 with 3 icons in the column
                // gives remainder 1 and quotient 1, so the icon is m_OldRandIcon[1] + 3 + 1.
                slotIcon=m_OldRandIcon[quotient]+(RowNum-1)*m_IconInRowCount+remainder;
            }
        }
        else
        {
            // Copies m_iconStyle so the exclusions below don't change the machine's icon set.
            // List.Remove deletes only the first match, so an id listed twice in m_iconStyle keeps
            // one copy per removal.
            List<int> listIcons = new List<int>(m_iconStyle);

            List<int> iconOutOne = new List<int>();
            //选择本台机所有可随机的元素
            if (m_NowMission.IconOut.ContainsKey(RowNum))
            {
                iconOutOne = m_NowMission.IconOut[RowNum];
                for (int i = 0; i < iconOutOne.Count; i++)
                {
                    listIcons.Remove(iconOutOne[i]);
                }
            }
            // Reads the free-spin flag through the manager's m_slotsDB instance. In a free spin
            // the IconOutFreeSpin ids are removed, and otherwise the IconOutSpin ids are, on top
            // of any column-specific IconOut list.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin)
            {
                iconOutOne = m_NowMission.IconOutFreeSpin;
                for (int i = 0; i < iconOutOne.Count; i++)
                {
                    listIcons.Remove(iconOutOne[i]);
                }
            }
            else
            {
                iconOutOne = m_NowMission.IconOutSpin;
                for (int i = 0; i < iconOutOne.Count; i++)
                {
                    listIcons.Remove(iconOutOne[i]);
                }
            }
            // If every icon was excluded, the method logs and returns icon 1 instead of drawing.
            if (listIcons.Count == 0)
            {
                Debuger.LogError("当前没有可以随机的选择，位置是：");
                return 1;
            }

            // Draws 0 to 999 and reduces it modulo the number of candidates. Example: 7 candidates
            // and a roll of 999 give 999 % 7 = 5, so listIcons[5] is chosen.
            int randResult = UnityEngine.Random.Range(0, 1000);
            randResult = randResult % listIcons.Count;
            slotIcon = listIcons[randResult];
        }
        return slotIcon;
    }

    /// <summary>
    /// 符号对应的立绘
    /// </summary>
    public List<string> F_GetImg(int index)
    {
        // Returns null, not an empty list, when the symbol has no entry, so callers must check for
        // null.
        if (m_Imgs.ContainsKey(index))
        {
            return m_Imgs[index];
        }

        return null;
    }


    /// <summary>
    /// 设置线数
    /// </summary>
    public void F_SetUseRuleLine(bool isAdd)
    {
        // Steps the active line count with wraparound inside 1..m_ruleNum. Example with m_ruleNum
        // 25: adding at 25 gives 1, and removing at 1 gives 0, which wraps to 25. costNeedUseInfo
        // then recomputes the cost for the new count.
        if (isAdd == true)
        {
            m_lineNum += 1;
            if (m_lineNum > m_ruleNum)
            {
                m_lineNum = 1;
            }
        }
        else
        {
            m_lineNum -= 1;
            if (m_lineNum <= 0)
            {
                m_lineNum = m_ruleNum;
            }
        }
        costNeedUseInfo();
    }

    /// <summary>
    /// 设置倍数
    /// </summary>
    public void F_SetSlotsMult(bool isAdd)
    {
        // The level data chooses the next multiplier, and this class keeps only the value it
        // returns.
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_ChangeBet(isAdd);
        costNeedUseInfo();
    }

    /// <summary>
    /// 按钮设置最大倍数
    /// </summary>
    public void F_SetMaxBet()
    {
        // Max bet also sets every rule line active before the level data picks the largest
        // multiplier.
        m_lineNum = m_ruleNum;
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_SetMaxBet();
        costNeedUseInfo();
    }

    /// <summary>
    /// 棒子指针设置倍数
    /// </summary>
    public void F_SetPlayerBet(float betRe)
    {
        // Uses all lines and sends the chosen multiplier back to the level data, so both places
        // keep the same bet.
        m_lineNum = m_ruleNum;
        m_selMult = betRe;
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
        costNeedUseInfo();
    }

    /// <summary>
    /// 设置当前可以使用的倍数
    /// </summary>
    public void F_SetCanUseBet()
    {
        // Passes the current line count so the level data can return a multiplier that fits it,
        // then recomputes the cost.
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_FindCanUseBet(m_lineNum);
        costNeedUseInfo();
    }

    
    public void F_DoubleGameServer(int index)
    {
        // Posts a "wm" request with the choice index and the mission id. The answer arrives in
        // DoubleGame_CallBack.
        NetManager.RequestCallbackStringTable temp_Add = DoubleGame_CallBack;

        System.Collections.Hashtable hashAll = new System.Collections.Hashtable();
        hashAll.Add("type", index.ToString());
        hashAll.Add("sid", m_NowMission.Id);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("wm", hashAll, temp_Add, true);

    }

    //Wm回调
    void DoubleGame_CallBack(string xml)
    {
        Debuger.Log("DoubleGame:"+xml);
        // The resolver is cleared before each load of the shared document, so no external entities
        // are fetched while the response is parsed.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);

         XmlNode resultNode= m_xmlDoc.SelectSingleNode("root/result");
         if (resultNode != null)
         {
             if (resultNode.Attributes["wm"] != null)
             {
                 // The result is true only when root/result has a wm attribute equal to "true".
                 // Any other value, a missing attribute or a missing node gives false.
                 m_DoubleGameResult = resultNode.Attributes["wm"].Value == "true" ? true : false;
             }
             else
             {
                 m_DoubleGameResult = false;
             }
         }
         else
         {
             m_DoubleGameResult = false;
         }


        // The DoubleGame event is sent on every path, after m_DoubleGameResult is set, so
        // listeners can read V_DoubleGameResult.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DoubleGame, null, null);
    }



    /// <summary>
    /// 通知服务器当前走动的格子,获取信息
    /// </summary>
    public void F_TimeBarServer()
    {
       
        // Sends the same spin parameters as a normal spin plus task=true, and TimeBar_CallBack
        // parses the reply.
        NetManager.RequestCallbackStringTable temp_Add = TimeBar_CallBack;

        System.Collections.Hashtable hashAll = new System.Collections.Hashtable();
        hashAll.Add("box", "1");
        hashAll.Add("line", m_lineNum);
        hashAll.Add("bet", m_selMult);
        hashAll.Add("sid", m_NowMission.Id);
        hashAll.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);

        hashAll.Add("task", "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", hashAll, temp_Add,true);
    }

    /// <summary>
    /// 解析Time回退
    /// </summary>
    void TimeBar_CallBack(string xml)
    {
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        XmlNode node=m_xmlDoc.SelectSingleNode("root/result");
        // Without a result node that has a play attribute, nothing is changed and no event is
        // sent.
        if (node!=null&&node.Attributes["play"] !=null)
        {
            string temp=node.Attributes["play"].Value;
            // The play value must contain a colon. The part after it is split on '_' into time,
            // type, go and all, in that order, so "…:3_1_2_10" gives 3, 1, 2 and 10.
            string[] comSplit = temp.Split(':');
            if (comSplit[1] != string.Empty)
            {
                string[] splitSplit = comSplit[1].Split('_');
                m_TimeBarTime = int.Parse(splitSplit[0]);
                m_TimeBarType = int.Parse(splitSplit[1]);
                m_TimeBarGo = int.Parse(splitSplit[2]);
                m_TimeBarAll = int.Parse(splitSplit[3]);
            }
            // Also fires when the part after the colon is empty; in that case the four time-bar
            // values keep their previous contents.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, 1, null);
        }
    }

    public void DailyBarFirst(string xml)
    {
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        // Looks for a task element at the document's top level and passes its result attribute on.
        // If there is no such element, an empty string is passed, which resets the daily bar.
        XmlNode node = m_xmlDoc.SelectSingleNode("task");
        if (node != null)
        {
            DailyBar_CallBack(node.Attributes["result"].Value);
        }
        else
        {
            DailyBar_CallBack(string.Empty);
        }
    }

    /// <summary>
    /// 解析每日任务进度
    /// </summary>
    public void DailyBar_CallBack(string xml)
    {
        Debuger.Log("DailyBar_CallBack:" + xml);
        // Fields are split on '_'. Index 2 fills m_DailyBarAll and index 3 fills m_DailyBarGo, and
        // the sixth field is optional. Example: "2_abc_10_4_1" gives type 2, scr "abc", all 10, go
        // 4, bonusC 1 and bonusAll 0.
        if (xml!=string.Empty)
        {
            string[] splitSplit = xml.Split('_');
            m_DailyBarType = int.Parse(splitSplit[0]);
            m_DailyBarScr = splitSplit[1];
            m_DailyBarGo = int.Parse(splitSplit[3]);
            m_DailyBarAll = int.Parse(splitSplit[2]);
            m_DailyBarBonusC = int.Parse(splitSplit[4]);
            if (splitSplit.Length > 5)
            {
                m_DailyBarBonusAll = int.Parse(splitSplit[5]);
            }
            else
            {
                m_DailyBarBonusAll = 0;
            }

        }
        else {
            // An empty string sets every daily bar field back to zero or empty.
            m_DailyBarType = 0;
            m_DailyBarScr = string.Empty;
            m_DailyBarGo = 0;
            m_DailyBarAll = 0;
            m_DailyBarBonusC = 0;
            m_DailyBarBonusAll = 0;
        }
    }

    public void F_RandFromServer()
    {
        // Resets the line data before either result path runs.
        InitSlotsLine();


        // While the novice tip flag is 0, no request is sent. A fixed result is built here, with
        // win set to the play cost truncated to an int, and passed to RandResult_CallBack.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {

            string userData = "<root><result  " +
               	"icons=\"5,2,3,4,5,1,5,4,3,4,3,2,5,1,1\"  " +
"win=\"" + ((int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString() + "\"  " +
"line=\"5,7,2,75|13,7,2,75|15,7,3,625\"  " +
"special=\"\"  " +
"plg=\"2000\"  " +
"exp=\"0\"  " +
"cutexp=\"0\"  " +
"/> </root>";
            // Set before the call because the callback runs right away here, not later as it does
            // after a posted request.
            m_IfSpinOnce = true;

            RandResult_CallBack(userData);

        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                // Tutorial tracking fires at most once, because TestSttep5 is cleared before the
                // event is sent. Level 1 reports "Tutorial", higher levels report "Tutorial_Old",
                // and lower levels send nothing.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial", 1);
                    }
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level>1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial_Old", 1);
                    }
                }
            }
 

            NetManager.RequestCallbackStringTable temp_Add = RandResult_CallBack;

            System.Collections.Hashtable hashAll = new System.Collections.Hashtable();
            hashAll.Add("box", "1");
            hashAll.Add("line", m_lineNum);
            hashAll.Add("bet", m_selMult);
            hashAll.Add("sid", m_NowMission.Id);
            hashAll.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
			hashAll.Add("dailyTask", "true");

            // At most one prop goes with a spin, and the wild prop wins over the coin prop. Each
            // flag is cleared here, so the prop applies only to this request.
            if (m_IfUseWild)
            {
                m_IfUseWild = false;
                hashAll.Add("prop", ((int)EM_ItemID.FIXED).ToString());//钻石动物
            }
            else if (m_IfUseCoin)
            {
                m_IfUseCoin = false;
                hashAll.Add("prop", ((int)EM_ItemID.LUCKYCOINBIG).ToString());//金币
            }
            // For selection types 0, 1 and 2, the free spin id at m_SendFreeSpinSelect in the
            // mission's list is sent, and the pending selection is then reset to -1. Any other
            // type leaves the selection pending.
            if (m_FreeSpinSelectType == 0 && m_SendFreeSpinSelect != -1)
            {
                hashAll.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());//选择的免费转动
                m_SendFreeSpinSelect = -1;
            }
            else if (m_FreeSpinSelectType == 1 && m_SendFreeSpinSelect != -1)
            {
                hashAll.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());//选择的免费转动
                m_SendFreeSpinSelect = -1;
            }
            else if (m_FreeSpinSelectType == 2 && m_SendFreeSpinSelect != -1)
            {
                hashAll.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());//选择的免费转动
                m_SendFreeSpinSelect = -1;
            }

            // A jackpot choice is sent only when double-jackpot icons exist and a choice is
            // pending, and it is then reset so it goes with one spin only.
            if (m_DoubleJackPotIconList.Count > 0 && m_SelectedDoubleJackPot != -1)
            {
                hashAll.Add("selJackpot", m_SelectedDoubleJackPot.ToString());
                m_SelectedDoubleJackPot = -1;
            }

            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", hashAll, temp_Add, true);
            m_IfSpinOnce = true;
        }

    }

    /// <summary>
    /// Returns a negative depth from a position's column, its place in that column and its rank.
    /// Farther-left columns, lower places and higher ranks give more negative values. Example: 5
    /// columns of 3, position 7 in column 2, maxrank 2, rank 1 gives reduceColum 1 and matrix 2, so
    /// the depth is -(12+1+1+3) = -17.
    /// </summary>
    int GetDepth(int position, int maxrank, int rank)
    {
        if (rank == maxrank)
        {
            // When rank equals maxrank, every position gets the same value, -(3*5*2+1) = -31 in
            // the example above. That is one below the lowest depth the other ranks can reach when
            // no column holds more than m_IconInRowCount icons.
            return -(m_IconInRowCount * m_RowCount * maxrank + 1);
        }
        int rowNum = F_GetRowNum(position);

        int reduceRange = 0;
        // The column's first position: the icons of the columns before it.
        for (int i = 0; i < rowNum; i++)
        {
            reduceRange += m_IconEachRow[i];
        }
        // The position's index inside its own column, counted from 0.
        int reduceColum = position - reduceRange;

        int matrix = m_RowCount - 1 - rowNum;
        return -(matrix * m_IconInRowCount *maxrank + reduceColum + 1 + rank * m_IconInRowCount);
    }


    void CheckAddIcon(int i)
    {
        int dapth = 0;
        // Depths are recorded only when a low or a high icon list exists. Low icons get rank 1,
        // high icons rank 0, and all other icons rank 2, the shared bottom value.
        if (m_SlotsIconNumLow.Count > 0 || m_SlotsIconNumHigh.Count > 0)
        {
            if (m_SlotsIconNumLow.Contains(m_slotsIcon[i]))//低，浮出
            {
                // Only the low branch skips positions that are already recorded. The other
                // branches call Dictionary.Add directly, which throws on a repeated key, so each
                // position must be passed once per filling of m_AddIconDList.
                if (!m_AddIconDList.ContainsKey(i))
                {
                    dapth = GetDepth(i, 2, 1);
                    m_AddIconDList.Add(i, dapth);
                }
            }
            else if (m_SlotsIconNumHigh.Contains(m_slotsIcon[i]))//高浮出
            {
                dapth = GetDepth(i, 2, 0);
                m_AddIconDList.Add(i, dapth);
            }
            else
            {
                dapth = GetDepth(i, 2, 2);
                m_AddIconDList.Add(i, dapth);

            }
        }

    }
}
