/*
 * Turns comma, underscore and pipe delimited mission strings into jackpot and dragon tables, and
 * serves the current spin's icons, win lines and special wins through index-checked getters. Most
 * of the rest is plain properties over the class's fields. Both mission setters clear their
 * earlier state before parsing, so calling one again replaces its data rather than adding to it.
 * Out-of-range lookups log and return a fallback value (1, 0, -1, "1", empty or null) instead of
 * throwing, and only the upper bound is checked. ReadPlayTableConfig fills m_PlayerTable from an
 * XML text in the current mission's resource pack.
 */
using System.Collections.Generic;
using System.Xml;
public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// 处理特殊的中奖
    /// </summary>
    /// <param name="IconId"></param>
    private void HandleSpecialInfo(int IconId)
    {
        // A cast from int to an enum accepts any value, so an id that matches neither special icon
        // reaches the default branch and is only logged.
        EM_SoltsIconInfo enmIcon = (EM_SoltsIconInfo)IconId;
        switch (enmIcon)
        {
            case EM_SoltsIconInfo.icon_bonus:
                Debuger.Log("发现小游戏中奖");
                break;
            case EM_SoltsIconInfo.icon_scattee:
                Debuger.Log("发现免费摇动");
                break;
            default:
                Debuger.LogError("特殊中奖类型的图标不存在，图标id为：" + IconId);
                break;
        }
    }
    /// <summary>
    /// 切割的时候把数据放入到
    /// </summary>
    /// <param name="WinStr"></param>
    private void SplitSpecWinStr(string WinStr)
    {
        // Expects at least three comma fields: line id, icon id, and a position kept as unparsed
        // text. For "3,10,p", m_speLine gains 3, m_spePoint gains 10 and m_spePos gains "p". The
        // three lists grow together, so the same index in each describes one special win, which
        // the F_GetSpeWin getters read back. Nothing here clears the lists.
        string[] fields = WinStr.Split(',');
        m_speLine.Add(int.Parse(fields[0]));
        m_spePoint.Add(int.Parse(fields[1]));
        m_spePos.Add(fields[2]);
    }
    #region JackPot
    /// <summary>
    /// JackPot数据类
    /// </summary>
    /// <param name="jackPotMission"></param>
    public void F_SetJackPotMission(string jackPotMission)
    {
        // Clearing first makes a repeated call replace the tables. m_JackPotPosData is emptied
        // here but not filled by this method.
        m_IsJackPot = false;
        m_JackPotPosData.Clear();
        m_JackPotData.Clear();

        // Entries are comma separated, and each has five underscore fields: key, Go, All, Value
        // and min bet. "1_5_10_2.5_100" stores key 1 with Go 5, All 10 and Value 2.5, and sets the
        // min bet to 100. An empty string still yields one empty entry, so fields[1] throws
        // IndexOutOfRangeException.
        string[] entries = jackPotMission.Split(',');
        for (int i = 0; i < entries.Length; i++)
        {
            JackPotData jackPotData = new JackPotData();
            string[] fields = entries[i].Split('_');
            jackPotData.JackPotGo = int.Parse(fields[1]);
            jackPotData.JackPotAll = int.Parse(fields[2]);
            // float.Parse uses the current culture, so the decimal separator in the text must
            // match that culture.
            jackPotData.JackPotValue = float.Parse(fields[3]);
            // This is overwritten on every entry, so the last entry's min bet is the one kept.
            m_JackPotMinBet = float.Parse(fields[4]);
            // Dictionary.Add throws on a repeated key. A parse failure partway through leaves the
            // earlier entries in place.
            m_JackPotData.Add(int.Parse(fields[0]), jackPotData);
        }
    }

    /// <summary>
    /// Returns Count, which is 0 when the list is empty.
    /// </summary>
    public int F_GetJackPotPosCount()
    {
        if (m_JackPotPosData.Count > 0)
        {
            return m_JackPotPosData.Count;
        }
        return 0;
    }

    /// <summary>
    /// Hands out the stored list itself, so a caller that changes it changes this data. It returns
    /// null, not an empty list, when nothing is stored.
    /// </summary>
    public List<int> F_GetJackPotPosData()
    {
        if (m_JackPotPosData.Count > 0)
        {
            return m_JackPotPosData;
        }
        Debuger.Log("JackPotPosKey错误");
        return null;
    }

    public int F_GetJackPotCount()
    {
        if (m_JackPotData.Count > 0)
        {
            return m_JackPotData.Count;
        }
        return 0;
    }

    /// <summary>
    /// The index is the dictionary key taken from the first field of each entry, not a position in
    /// insertion order.
    /// </summary>
    public JackPotData F_GetJackPotDataByIndex(int index)
    {
        if (m_JackPotData.ContainsKey(index))
        {
            return m_JackPotData[index];
        }
        Debuger.Log("JackPotKey错误");
        return null;
    }

    public bool V_IsJackPotBonus
    {
        set { m_IsJackPotBonus = value; }
        get { return m_IsJackPotBonus; }
    }

    public bool V_IfJackPotMinBetStart
    {
        set { m_IfJackPotMinBetStart = value; }
        get { return m_IfJackPotMinBetStart; }
    }

    public float V_JackPotMinBet
    {
        get { return m_JackPotMinBet; }
    }
    /// <summary>
    /// Backs onto m_IsJackPot, which F_SetJackPotMission resets to false.
    /// </summary>
    public bool V_JackPotValue
    {
        set { m_IsJackPot = value; }
        get { return m_IsJackPot; }
    }
    #endregion

    #region Dragons
    /// <summary>
    /// Dragons数据类
    /// </summary>
    /// <param name="DragonsMission"></param>
    public void F_SetDragonsMission(string DragonsMission)
    {
        // Resets every dragon value before parsing, so data from an earlier mission never
        // survives.
        m_DragonsData.Clear();
        m_DragonsPosList.Clear();
        m_IsDragons = false;
        m_DragonsBonus = 0;
        m_DragonsShowBonus = 0f;
        // Expects four '|' sections: dragon items, positions, show bonus and bonus.
        // "1_10_3_0.5|4,7|12.5|25" stores key 1 with All 10, Go 3 and Bet 0.5, sets positions
        // [4,7] with m_IsDragons true, show bonus 12.5 and bonus 25. Here All comes before Go, the
        // reverse of the jackpot format. Fewer than four sections throws IndexOutOfRangeException.
        string[] sections = DragonsMission.Split('|');
        string[] items = sections[0].Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            DragonsData dragonData = new DragonsData();
            string[] fields = items[i].Split('_');
            dragonData.DragonsIndex = int.Parse(fields[0]);
            dragonData.DragonsAll = int.Parse(fields[1]);
            dragonData.DragonsGo = int.Parse(fields[2]);
            dragonData.DragonsBet = float.Parse(fields[3]);
            m_DragonsData.Add(int.Parse(fields[0]), dragonData);
        }
        // An empty position section skips this block, so m_IsDragons stays false while both
        // bonuses are still parsed.
        if (sections[1] != string.Empty)
        {
            items = sections[1].Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                m_DragonsPosList.Add(int.Parse(items[i]));
            }
            if (m_DragonsPosList.Count > 0)
            {
                m_IsDragons = true;
            }
        }
        m_DragonsShowBonus = float.Parse(sections[2]);
        m_DragonsBonus = float.Parse(sections[3]);
    }

    public int F_GetDragonsCount()
    {
        if (m_DragonsData.Count > 0)
        {
            return m_DragonsData.Count;
        }
        return 0;
    }

    /// <summary>
    /// Looks up by the key from the first field of each item.
    /// </summary>
    public DragonsData F_GetDragonsDataByIndex(int index)
    {
        if (m_DragonsData.ContainsKey(index))
        {
            return m_DragonsData[index];
        }
        Debuger.Log("DragonsKey错误");
        return null;
    }

    /// <summary>
    /// The setter swaps in another list object, and the next F_SetDragonsMission clears whichever
    /// list is assigned at that time.
    /// </summary>
    public List<int> V_DragonsPosList
    {
        set { m_DragonsPosList = value; }
        get { return m_DragonsPosList; }
    }

    public float V_DragonsBonus
    {
        set { m_DragonsBonus = value; }
        get { return m_DragonsBonus; }
    }

    public float V_DragonsShowBonus
    {
        set { m_DragonsShowBonus = value; }
        get { return m_DragonsShowBonus; }
    }

    public bool V_DragonsValue
    {
        set { m_IsDragons = value; }
        get { return m_IsDragons; }
    }

    public int V_Dragon1Num
    {
        set { m_Dragon1Num = value; }
        get { return m_Dragon1Num; }
    }

    public int V_Dragon2Num
    {
        set { m_Dragon2Num = value; }
        get { return m_Dragon2Num; }
    }

    public int V_Dragon3Num
    {
        set { m_Dragon3Num = value; }
        get { return m_Dragon3Num; }
    }

    public int V_Dragon4Num
    {
        set { m_Dragon4Num = value; }
        get { return m_Dragon4Num; }
    }
    #endregion
    public bool V_IfDropCollect
    {
        set { m_IfDropCollect = value; }
        get { return m_IfDropCollect; }
    }
    public string V_DropName
    {
        set { m_DropName = value; }
        get { return m_DropName; }
    }
    public bool V_IfCollectMissionBonus
    {
        set { m_IfCollectMissionBonus = value; }
        get { return m_IfCollectMissionBonus; }
    }
    #region 2016-10-27 添加卡牌开启识别
    /// <summary>
    /// 开局是否发送卡牌道具
    /// </summary>
    public bool V_IfStartAddProp
    {
        set { m_IfStartAddProp = value; }
        get { return m_IfStartAddProp; }
    }
    /// <summary>
    /// 拥有卡牌了之后是否开启一键收集
    /// </summary>
    public bool V_IfGuidProp
    {
        set { m_IfGuidProp = value; }
        get { return m_IfGuidProp; }
    }
    /// <summary>
    /// 开局卡牌的类型
    /// </summary>
    public int V_AddPropType
    {
        set { m_AddPropType = value; }
        get { return m_AddPropType; }
    }
    /// <summary>
    /// 卡牌 开局卡牌的数量
    /// </summary>
    public int V_AddPropValue
    {
        set { m_AddPropValue = value; }
        get { return m_AddPropValue; }
    }
    #endregion
    /// <summary>
    /// 行数
    /// </summary>
    public int V_RowCount
    {
        set { m_RowCount = value; }
        get { return m_RowCount; }
    }

    public int V_RowPexL
    {
        set { m_RowPexL = value; }

        get { return m_RowPexL; }
    }

    public int V_RowPexW
    {
        set { m_RowPexW = value; }

        get { return m_RowPexW; }
    }
    /// <summary>
    /// 每列里面的图标数
    /// </summary>
    public int V_IconInRowCount
    {
        set { m_IconInRowCount = value; }
        get { return m_IconInRowCount; }
    }

    public int V_AllIconCount
    {
        set { m_AllIconCount = value; }
        get { return m_AllIconCount; }
    }

    /// <summary>
    /// 每一列里面有多少个图标
    /// </summary>
    public List<int> V_IconEachRow
    {
        set { m_IconEachRow = value; }
        get { return m_IconEachRow; }
    }
    /// <summary>
    /// 每一列里面有多少个额外增加的图标
    /// </summary>
    public List<int> V_AddIconEachRow
    {
        set { m_AddIconEachRow = value; }
        get { return m_AddIconEachRow; }
    }

    public float V_SmallWinTime
    {
        set { m_SmallWinTime = value; }
        get { return m_SmallWinTime; }
    }

    public float V_TinyWinTime
    {
        set { m_TinyWinTime = value; }
        get { return m_TinyWinTime; }
    }
    public float V_MidWinTime
    {
        set { m_MidWinTime = value; }
        get { return m_MidWinTime; }
    }

    /// <summary>
    /// 获取对应索引的行数
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetRowNum(int index)
    {
        // Walks the per-column icon counts, keeping a running half-open range [MinCount, MaxCount)
        // of flat indexes. With m_IconEachRow [3,4,3], index 5 misses [0,3) and falls in [3,7), so
        // the result is 1. A negative index, or 10 or more, gives -1.
        int MinCount = 0;
        int MaxCount = 0;
        int Row = -1;
        for (int i = 0; i < m_IconEachRow.Count; i++)
        {
            MinCount = MaxCount;
            MaxCount += m_IconEachRow[i];
            if (MinCount <= index && index < MaxCount)
            {
                Row = i;
                return Row;
            }
        }
        return Row;
    }

    /// <summary>
    /// An index past the end returns 1 after logging, so callers still get a usable count.
    /// </summary>
    public int F_GetWinIconNumByLine(int lineIndex)
    {
        if (lineIndex < m_winNum.Count)
        {
            return m_winNum[lineIndex];
        }
        else
        {
            Debuger.LogError("查询中奖图标数目的超过了中奖线的上限");
            return 1;
        }
    }

    /// <summary>
    /// Same fallback of 1 as the count lookup, after logging an error.
    /// </summary>
    public int F_GetWinIconIdByLine(int lineIndex)
    {
        if (lineIndex < m_winPoint.Count)
        {
            return m_winPoint[lineIndex];
        }
        else
        {
            Debuger.LogError("查询中奖图标时超过了中奖线数的上限");
            return 1;
        }
    }

    /// <summary>
    /// Returns -1 past the end, which callers can test for.
    /// </summary>
    public int F_GetLineIdByIndex(int index)
    {
        if (index < m_winLine.Count)
        {
            return m_winLine[index];
        }

        Debuger.LogError("查询中奖线的序号大于已有线上限");
        return -1;
    }

    /// <summary>
    /// A missing bonus gives an empty string and, unlike the lookups above, logs nothing.
    /// </summary>
    public string F_GetLineBonusByIndex(int index)
    {
        if (index < m_winLineBonus.Count)
        {
            return m_winLineBonus[index];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns null past the end without logging.
    /// </summary>
    public string F_GetLineIdListByIndex(int index)
    {
        if (index < m_winLineList.Count)
        {
            return m_winLineList[index];
        }

        return null;
    }
    /// <summary>
    /// 获取某个图标具体信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetIconByIndex(int index)
    {
        // Returns the icon id as text, and "1" when the index is past the end.
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index].ToString();
        }
        Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        return "1";
    }
    
    /// <summary>
    /// Stops at the first match. An empty icon list gives false.
    /// </summary>
    public bool F_IfIconContains(int Result)
    {
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if (m_slotsIcon[i] == Result)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Builds a new list of every matching position. Icons [5,2,5] with Result 5 give [0,2], and no
    /// match gives an empty list.
    /// </summary>
    public List<int> F_IconContainsList(int Result)
    {
        List<int> positions = new List<int>();
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if (m_slotsIcon[i] == Result)
            {
                positions.Add(i);
            }
        }
        return positions;
    }
    /// <summary>
    /// 获取某个图标具体信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetIconIntByIndex(int index)
    {
        // The fallback here is 0, while the text version returns "1".
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index];
        }
        Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        return 0;
    }

    /// <summary>
    /// 设置某个图标具体信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="Value"></param>
    public void F_SetIconIntByIndex(int index, int Value)
    {
        // A write past the end is ignored without a log.
        if (index < m_slotsIcon.Count)
        {
            m_slotsIcon[index] = Value;
        }
    }

    /// <summary>
    /// 获取特殊中奖里面对应的中奖线ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetSpeWinLineIdByIndex(int index)
    {
        // 0 is the fallback, which F_IsAllSpeWinLineHasId also treats as a missing line id.
        if (index < m_speLine.Count)
        {
            return m_speLine[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的线：" + index);
            return 0;
        }
    }
    /// <summary>
    /// 获取特殊中奖的图标ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetSpeWinIconIdByIndex(int index)
    {
        if (index < m_spePoint.Count)
        {
            return m_spePoint[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的图标：" + index);
            return 0;
        }
    }
    /// <summary>
    /// 获取当前构成中奖的位置
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetSpeWinIconPosByIndex(int index)
    {
        if (index < m_spePos.Count)
        {
            return m_spePos[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的图标位置：" + index);
            return string.Empty;
        }
    }
    /// <summary>
    /// 特殊图标中规的连线是不是都有
    /// </summary>
    /// <returns></returns>
    public bool F_IsAllSpeWinLineHasId()
    {
        // False as soon as any special win has line id 0. An empty list gives true.
        for (int i = 0; i < m_speLine.Count; i++)
        {
            if (m_speLine[i] == 0)
            {
                return false;
            }
        }
        return true;
    }
    #region 图标显示处理
    /// <summary>
    /// 图标固定图标位置和256图标数量 10,66,11,33,12,33,13,33@1_15|2_3|3_3|4_3
    /// </summary>
    public List<int> V_SlotsIconNumLow
    {
        get { return m_SlotsIconNumLow; }
    }

    /// <summary>
    /// 图标240-260的概率 10,1|11,2|12,3|13,4
    /// </summary>
    public List<int> V_SlotsIconNumHigh
    {
        get { return m_SlotsIconNumHigh; }
    }

    /// <summary>
    /// 下方附加物
    /// </summary>
    public string V_addIconBgDown
    {
        get { return m_addIconBgDown; }
    }
    /// <summary>
    /// 转轮上添加一次的图标构造为：图标ID,剩余数量^^图标ID,图标剩余数量
    /// </summary>
    public List<string> V_AddIconOnce
    {
        get { return m_AddIconOnce; }
    }
    /// <summary>
    /// 额外添加图标的图标ID和数量
    /// </summary>
    public Dictionary<int, int> V_AddIconDList
    {
        set { m_AddIconDList = value; }
        get { return m_AddIconDList; }
    }
    #endregion
    #region 热点符号
    /// <summary>
    /// 热点特定图标是否出现
    /// </summary>
    public bool V_IfHotSymbol
    {
        set { m_IfHotSymbol = value; }
        get { return m_IfHotSymbol; }
    }
    /// <summary>
    /// 热点特定图标最多出现次数
    /// </summary>
    public int V_HotSymbolTime
    {
        get { return m_HotSymbolTime; }
    }
    /// <summary>
    /// 热点特定图标出现时奖励倍率
    /// </summary>
    public float V_HotSymbolBonusPer
    {
        get { return m_HotSymbolBonusPer; }
    }
    /// <summary>
    /// 热点特定图标图标
    /// </summary>
    public int V_HotSymbolIcon
    {
        get { return m_HotSymbolIcon; }
    }
    /// <summary>
    /// 热点特定图标在中奖里面多少个图标是热点时出现的额外奖励
    /// </summary>
    public List<int> V_HotSymbolPos
    {
        get { return m_HotSymbolPos; }
    }
    /// <summary>
    /// 热点符号额外奖励
    /// </summary>
    public float V_HotSymbolBonus
    {
        get { return m_HotSymbolBonus; }
    }
    #endregion
    #region 位置奖励
    /// <summary>
    /// 位置特定图标数量，自动去重
    /// </summary>
    public List<int> V_PositionBonusPos
    {
        get { return m_PositionBonusPos; }
    }

    /// <summary>
    /// scatter图标1X-3X-2X-1X里面送盘
    /// </summary>
    public List<string> V_ScattarExtraPos
    {
        get { return m_ScattarExtraPos; }
    }

    /// <summary>
    /// scatter共达到连续的图标给额外送盘
    /// </summary>
    public Dictionary<string, string> V_ScattarExtraNum
    {
        get { return m_ScattarExtraNum; }
    }

    /// <summary>
    /// 位置特定图标奖励倍率
    /// </summary>
    public float V_PositionBonusBonus
    {
        get { return m_PositionBonusBonus; }
    }
    /// <summary>
    /// 位置特定图标奖励至少一次的倍率
    /// </summary>
    public float V_PositionBonusBonusOne
    {
        get { return m_PositionBonusBonusOne; }
    }
    /// <summary>
    /// 位置特定图标是否只执行一次
    /// </summary>
    public bool V_IfPositionBonusOnce
    {
        set { m_IfPositionBonusOnce = value; }
        get { return m_IfPositionBonusOnce; }
    }
    #endregion
    #region Wild
    /// <summary>
    /// Wild的开始位置
    /// </summary>
    public int V_CompassWildStartPos
    {
        get { return m_CompassWildStartPos; }
    }
    /// <summary>
    /// 是否开启Wild
    /// </summary>
    public bool V_IfUseWild
    {
        set { m_IfUseWild = value; }
        get { return m_IfUseWild; }
    }

    /// <summary>
    /// 是否开启双倍
    /// </summary>
    public bool V_IfUseCoin
    {
        set { m_IfUseCoin = value; }
        get { return m_IfUseCoin; }
    }
    /// <summary>
    /// 使用双倍处理的表现结果
    /// </summary>
    public int V_UseDoubleCoinResult
    {
        set { m_UseDoubleCoinResult = value; }
        get { return m_UseDoubleCoinResult; }
    }
    /// <summary>
    /// 处理完Wild之后的表现结果
    /// </summary>
    public List<int> V_UseWildResult
    {
        set { m_UseWildResult = value; }
        get { return m_UseWildResult; }
    }
    /// <summary>
    /// 是否播放百搭图标兑奖音效
    /// </summary>
    public bool V_IfWildProp
    {
        set { m_IfWildProp = value; }
        get { return m_IfWildProp; }
    }
    /// <summary>
    /// Wild的方向（左，右，上，下）0，1，2，3
    /// </summary>
    public int V_CompassWildDir
    {
        get { return m_CompassWildDir; }
    }
    /// <summary>
    /// 万能百搭的结束位置列表
    /// </summary>
    public List<int> V_CompassWildEndPos
    {
        get { return m_CompassWildEndPos; }
    }
    /// <summary>
    /// 2N2的起始位置列表
    /// </summary>
    public List<int> V_NtoNWildStartPos
    {
        get { return m_NtoNWildStartPos; }
    }

    /// <summary>
    /// 2N2的结束位置
    /// </summary>
    public List<int> V_NtoNWildEndPos
    {
        get { return m_NtoNWildEndPos; }
    }
    #endregion
    #region Respin
    /// <summary>
    /// 是否Respin
    /// </summary>
    public bool V_IfRespin
    {
        set { m_IfRespin = value; }
        get { return m_IfRespin; }
    }
    /// <summary>
    /// Respin次数
    /// </summary>
    public int V_RespinNum
    {
        set { m_RespinNum = value; }
        get { return m_RespinNum; }
    }

    /// <summary>
    /// 全屏Respin图标数据
    /// </summary>
    public int V_RespinAll
    {
        set { m_RespinAll = value; }
        get { return m_RespinAll; }
    }

    /// <summary>
    /// Respin第几列播放动画
    /// </summary>
    public Dictionary<int, List<int>> V_RespinAnim
    {
        get { return m_RespinAnim; }
    }
    #endregion

    #region 2017 0110 添加清理时间脚本
    /// <summary>
    /// 当前任务
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool F_IsExitsSlotsType(EM_SlotsGameStyle type)
    {
        // The mission stores its styles as text, so the enum's numeric value is compared in string
        // form: value 3 is looked up as "3".
        string SlotsType = ((int)type).ToString();
        if (m_NowMission.SlotsType.Count > 0)
        {
            if (m_NowMission.SlotsType.Contains(SlotsType))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 特殊玩法的处理，类似于中奖表现后播放玩法
    /// </summary>
    private void CheckSpecAndShow2()
    {
        // Only missions with the LongIcon style reach CheckLongIcon2.
        if (F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            // With V_FreeNotLongIcon set, the long-icon check is skipped while a free spin has
            // started that is not flagged V_IsNewFreeSpin2, and also on the first end of free
            // spins. Without it the check always runs.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty)
            {
                if ((!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin) || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {
                }
                else
                {
                    CheckLongIcon2();
                }
            }
            else
            {
                CheckLongIcon2();
            }
        }
    }

    /// <summary>
    /// 读取PlayTable表里面的数据
    /// </summary>
    private void ReadPlayTableConfig()
    {
        // Takes the "PlayTable" text from the current mission's resource pack.
        string mName = m_NowMission.name;
        string alldatastr = m_ControlMgr.m_ResHelper.F_GetStringInResPack(mName, "PlayTable");
        if (alldatastr != null)
        {
            // LoadXml replaces the shared m_xmlDoc content and throws XmlException on malformed
            // text.
            m_xmlDoc.LoadXml(alldatastr);
            XmlNodeList itemsNodes = m_xmlDoc.SelectNodes("root/PlayTable");
            if (itemsNodes != null)
            {
                if (itemsNodes.Count > 0)
                {
                    // Each PlayTable node overwrites the same m_PlayerTable, so the last node
                    // wins. If a node lacks one of these attributes, the indexer returns null and
                    // reading Value throws NullReferenceException. If no nodes are found, the
                    // earlier values stay.
                    for (int i = 0; i < itemsNodes.Count; i++)
                    {
                        m_PlayerTable.BackGround = itemsNodes[i].Attributes["BackGround"].Value;
                        m_PlayerTable.BG = itemsNodes[i].Attributes["BG"].Value;
                        m_PlayerTable.End = itemsNodes[i].Attributes["End"].Value;
                        m_PlayerTable.Left = itemsNodes[i].Attributes["Left"].Value;
                        m_PlayerTable.Right = itemsNodes[i].Attributes["Right"].Value;
                    }
                }
            }
        }
        else
        {
            // When the pack has no such text, all five fields are reset to empty strings rather
            // than kept from the last mission.
            m_PlayerTable.BackGround = string.Empty;
            m_PlayerTable.BG = string.Empty;
            m_PlayerTable.End = string.Empty;
            m_PlayerTable.Left = string.Empty;
            m_PlayerTable.Right = string.Empty;
        }
    }
    #endregion
}
