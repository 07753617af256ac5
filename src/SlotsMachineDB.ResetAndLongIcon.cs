/*
 * Holds one part of the slot machine's state: nested config classes, two reset routines, many
 * accessors, lock-position tracking and long-icon substitution. ResetRewardLine returns per-result
 * lists, flags and counters to idle values. ResetSpecRuleVal returns per-machine configuration
 * strings and tables to defaults, including the long-icon table m_CanShowLongIcon. For long icons,
 * CheckLongIcon2 walks each row of m_slotsIcon using the m_IconEachRow offsets.
 * IsExitsBigIconInRow2 and LongIconStartIndex2 record each row's icon and start in m_BigIconInRow
 * and m_BigIconStartIndex, and ChangeResultForBigIcon2 overwrites cells from the icon's show list;
 * F_IsNeedChangeForBigIcon and the F_GetExits getters read those lists afterwards. Several getters
 * clear their flag when read, so each such event is reported once.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// Returns the live dictionary, not a copy. Its keys are the icon ids IsExitsBigIconInRow2
    /// treats as long icons, and ResetSpecRuleVal empties it.
    /// </summary>
    public Dictionary<int, LongIcon> V_LongIconConfig
    {
        get { return m_CanShowLongIcon; }
    }
    public class JackPotData
    {
        public float JackPotValue;
        public int JackPotGo;
        public int JackPotAll;
        public float JackPotBonus;
    }
    public class DragonsData
    {
        public int DragonsIndex;
        public int DragonsGo;
        public int DragonsAll;
        public float DragonsBet;
    }

    /// <summary>
    /// ResetSpecRuleVal empties all five strings of m_PlayerTable in place, so a reference obtained
    /// from V_PlayerTable stays the same object.
    /// </summary>
    public class PlayTable
    {
        public string Left;
        public string Right;
        public string End;
        public string BG;
        public string BackGround;
    }
    /// <summary>
    /// Entries of show are looked up by offset from the recorded start. ChangeResultForBigIcon2
    /// passes each one it uses to int.Parse, so those must be integer text, while
    /// F_IsNeedChangeForBigIcon returns them unparsed.
    /// </summary>
    public class LongIcon
    {
        public int id;
        public List<string> show;
        public string active = string.Empty;
        public string freeSpinAct = string.Empty;
        public string icon = string.Empty;
    }
    public class ChangeWild
    {
        public int id;
        public string active;
        public string shoot;
        public string shootOffset;
        public string Play;
        public string shootBoom;
        public string shootThree;
        public string WonderlandSpc;
        public string FreeSpinWild;
        /// <summary>
        /// These two start at -1. ResetSpecRuleVal does not touch them; it resets only id and the
        /// string fields of m_ChangeWildInfo.
        /// </summary>
        public int ChangeWildEff = -1;
        public int ChangeWildFree = -1;
    }
    public class CombBlock
    {
        public string Same2x2 = string.Empty;
        public string Same3x3 = string.Empty;
    }
    public class BigIconAdmin
    {
        public string BigIconAdmin3x3 = string.Empty;
    }
    /// <summary>
    /// Returns per-result state to idle values: -1 in the position lists, false in flags, zero in
    /// counters and empty collections. The first call fills the lists to 15, 5 and 5 entries, and
    /// later calls overwrite those slots in place. A non-empty list must therefore already hold at
    /// least that many entries, or the indexer throws. CheckLongIcon2 writes only rows that hold a
    /// long icon, so every other row relies on the -1 stored here.
    /// </summary>
    private void ResetRewardLine()
    {
        #region 初始化
        if (m_RewardIconList.Count == 0)
        {
            for (int i = 0; i < 15; i++)
                m_RewardIconList.Add("-1");
        }
        else
        {
            for (int i = 0; i < 15; i++)
                m_RewardIconList[i] = "-1";
        }
        // Five slots, one per row index. LongIconStartIndex2 writes entry [row], so m_RowCount
        // must not exceed 5 or that write throws.
        if (m_BigIconStartIndex.Count == 0)
        {
            for (int i = 0; i < 5; i++)
                m_BigIconStartIndex.Add(-1);
        }
        else
        {
            for (int i = 0; i < 5; i++)
                m_BigIconStartIndex[i] = -1;
        }
        if (m_BigIconInRow.Count == 0)
        {
            for (int i = 0; i < 5; i++)
                m_BigIconInRow.Add(-1);
        }
        else
        {
            for (int i = 0; i < 5; i++)
                m_BigIconInRow[i] = -1;
        }
        m_IsEndFreeSpin = false;
        m_IsEndFreeSpin2 = false;
        m_ChangeWildIndex.Clear();
        m_ChangeWildIndex2.Clear();
        m_ChangeWildIcon2 = 0;
        m_ChangeWildRow.Clear();
        m_BigRankWildIndex.Clear();
        m_BigRankWildIcon = 0;
        V_StandWildIconIndex.Clear();
        V_StartStandWildPos = string.Empty;
        V_StandWildRate = 1;
        m_RewardBoxAnim.Clear();
        m_RewardIconAnim.Clear();
        m_RewardIconAnimFather.Clear();
        m_RewardLongIconAnim.Clear();
        m_ChangeIconList.Clear();
        m_IfGetDiamond = false;
        m_IfGetDiamondBonus = false;
        m_IfGetDiamondBonus2 = false;
        m_IfGetMiniGame = false;
        m_FreeBet = 0;
        m_Multiply = 0;
        m_RevealList.Clear();
        m_RevealIconIndex = string.Empty;
        m_IfReveal = false;
        m_IfHotSymbolOnce = false;
        m_IfCompassWild = false;
        m_IfNtoNWild = false;
        m_IfDropCollect = false;
        m_DropName = string.Empty;
        m_IfCollectMissionBonus = false;
        m_IfTurntableScattar = false;
        m_IsChangeWild2 = false;
        m_ScattarExtraPos.Clear();
        m_IsBigRankWild = false;
        m_IfTurntableFreeSpin = false;
        m_TurntableScattarResult = 0;
        // Clear acts on whichever list V_TurntableScattarList last assigned, including one a
        // caller passed in. If null was assigned, this line throws NullReferenceException.
        // m_JackPotOld below follows the same rule.
        m_TurntableScattarList.Clear();
        m_IfOneJackPotCollect = false;
        m_OneJackPotPos.Clear();
        m_IfOneJackPotBonus = false;
        m_OneJackPotBonusType = 0;
        m_OneJackPotBonusValue = 0;
        m_MiddleBigIconList.Clear();
        m_IfMiddleBigIconEvent = false;
        m_IfMiddleBigIcon = false;
        m_FreeSpinAddList.Clear();
        m_FreeSpinAddNum = 0;
        m_IfFreeSpinAdd = false;
        //-------------またStart--------
        m_IsNewFreeSpin = false;
        // Unlike the neighbouring flags, m_IsNewFreeSpin2 resets to true, not false.
        m_IsNewFreeSpin2 = true;
        //-------------またEnd--------
        m_NowMission.AllJackPotType = 0;
        m_NowMission.AllJackPotBonus = 0;
        m_NowMission.AllJackPotDia.Clear();
        m_JackPotOld.Clear();
        //Time----start--------
        m_TimeBarTime = 0;
        m_TimeBarType = 0;
        m_TimeBarGo = 0;
        m_TimeBarBonusC = 0;
        m_TimeBarBonusT = 0;
        m_TimeBarBonusAll = 0;
        //------------doubleオート-----------
        m_IfDoubleGame = false;
        //------------freespin15オート-----------
        m_IfFreeSpinTurn = false;
        //Time----end--------
        #endregion
    }
    /// <summary>
    /// Returns per-machine configuration to defaults. Most fields become empty strings or cleared
    /// collections, but a few get non-empty defaults: ThreeToFive panel, LockWildType None, -1 for
    /// m_BeforeBigWinEff and m_SelectedDoubleJackPot, and the text 0 for V_SpeedScattarNum. Nested
    /// objects are reset field by field rather than replaced, so references already handed out stay
    /// valid.
    /// </summary>
    private void ResetSpecRuleVal()
    {
        #region 初始化
        V_FreeSpinResNameEffOnce = string.Empty;
        V_FreeSpinResNameEffOnceOld = string.Empty;
        V_ScattarExtra = string.Empty;
        V_MiniGameNameEffOnce = string.Empty;
        m_PlayerTable.BackGround = string.Empty;
        m_PlayerTable.BG = string.Empty;
        m_PlayerTable.End = string.Empty;
        m_PlayerTable.Left = string.Empty;
        m_PlayerTable.Right = string.Empty;
        // With the table empty, IsExitsBigIconInRow2 finds no long icons until entries are added
        // again.
        m_CanShowLongIcon.Clear();
        // Only id is reset on m_ChangeWildInfo2; its string fields keep their earlier values.
        m_ChangeWildInfo2.id = 0;
        V_BigRankWild = string.Empty;
        m_ChangeWildInfo.id = 0;
        m_ChangeWildInfo.active = string.Empty;
        m_ChangeWildInfo.shoot = string.Empty;
        m_ChangeWildInfo.shootOffset = string.Empty;
        m_ChangeWildInfo.shootBoom = string.Empty;
        m_ChangeWildInfo.shootThree = string.Empty;
        m_ChangeWildInfo.WonderlandSpc = string.Empty;
        m_ChangeWildInfo.FreeSpinWild = string.Empty;
        m_ChangeWildInfo.Play = string.Empty;
        
        //---スロット毎-----
        m_NoBonus = string.Empty;
        m_NewWildAnim = string.Empty;
        m_BeforeBigWinEff = -1;
        m_LockWildSound = string.Empty;
        m_FreeSpinBigWild = 0;
        m_BgTitle = string.Empty;
        m_BgTitleList = string.Empty;
        m_FreeSpinWildSound = string.Empty;

        m_HighIcon = string.Empty;
        m_HighIcon6 = string.Empty;
        m_BigAnim = string.Empty;
        m_LongAnimNew = string.Empty;

        m_SlotsIconNumLow.Clear();
        m_SlotsIconNumHigh.Clear();
        m_addIconBgDown = string.Empty;
        m_SlotPanel = EM_SlotPanelType.ThreeToFive;
        m_SlotIcon.Clear();
        m_BGAndSpinMusic = string.Empty;
        m_MultiWild.Clear();
        m_MutilHigh = string.Empty;
        //---スロット毎-----

        //---BarName管理    -----
        m_DiamondBarName = string.Empty;
        m_TurntableType = string.Empty;
        m_WildScattar = string.Empty;
        m_Respin = string.Empty;
        m_RespinLab = string.Empty;
        m_JackPotBarName = string.Empty;
        //---BarName管理    -----
        //---JackPot-----
        m_AllJackPotNmae = string.Empty;
        m_AllJackPotBonusType = string.Empty;
        m_OneJackPotName = string.Empty;
        m_OneJackPotType = 0;
        //---JackPot-----

        //Time----start--------
        m_TimeBarPlay = string.Empty;
        //Time----end--------

        //------------doubleオート-----------
        m_DoubleJackPotIconList.Clear();
        m_SelectedDoubleJackPot = -1;
        //------------doubleオート-----------
        //------------gundam-----------
        m_DragonsBarName = string.Empty;
        m_DragonsAnimName = string.Empty;
        //------------gundam-----------

        //------------頭文字S-----------
        m_FreeSpinTurn = string.Empty;
        m_HotSymbol = string.Empty;
        //------------頭文字S-----------

        //------------頭文字P-----------
        m_PositionBonus = string.Empty;
        //------------頭文字P-----------

        //------------頭文字N-----------
        m_New256 = string.Empty;
        //------------頭文字N-----------

        //------------頭文字R-----------
        m_Reveal = string.Empty;
        //------------頭文字R-----------

        //------------頭文字C-----------
        m_CompassWild = string.Empty;
        m_CompassWildNorth = string.Empty;
        //------------頭文字C-----------

        //------------頭文字W-----------
        m_NtoNWild = string.Empty;
        //------------頭文字W-----------

        //------------頭文字L-----------
        m_LineMultipe = string.Empty;
        //------------頭文字L-----------

        //------------頭文字F-----------
        m_FreeSpinSelectType = 0;
        m_FreeSpinSelectEffType = 0;
        m_FreeSpinChangeWild = string.Empty;
        //------------頭文字F-----------

        //------------頭文字P-----------
        m_pandaSpcType = string.Empty;
        //------------頭文字P-----------

        //------------頭文字M-----------
        m_MiddleBigIcon = string.Empty;
        m_MiddleBigIconAnimList.Clear();
        //------------頭文字M-----------

        //Wild-----
        m_WildAnim = string.Empty;

        //Spec---start---

        //ダイヤバー
        m_DiamondPointName = string.Empty;
        //ダイヤボーナスゲーム
        m_DiamondBonusName = string.Empty;

        //Spec-intState---start---
        //anim
        V_SpecShowImg = string.Empty;

        //ICON
        m_CombAnimInfo.Same2x2 = string.Empty;
        m_CombAnimInfo.Same3x3 = string.Empty;

        // Only the two key lists and the effect type are cleared here; the m_BigIconAdminInfo
        // dictionary behind V_BigIconAdminInfo is not.
        m_BigIconAdminInfoKeys.Clear();
        m_BigIconAdminIndexKeys.Clear();
        m_BigIconAdminEffType = string.Empty;
        V_CombMovie = string.Empty;
        V_CombMovieRim = string.Empty;
        V_AudioMovie = string.Empty;
        V_SlotsBackMovie = string.Empty;
        V_LockWildType = EM_LockWildType.None;
        V_BGSound = string.Empty;
        V_BGFreeSound = string.Empty;
        V_LoneIconIcon = string.Empty;
        V_LongIconAniName = string.Empty;
        V_LongIconFreeSpinAniName = string.Empty;
        V_NoWin = string.Empty;
        V_FreeNotLongIcon = string.Empty;
        V_SpinBonus = string.Empty;
        V_SpinBonus2 = string.Empty;
        V_SpinBonusMain = string.Empty;
        V_SpinBonusAnim = string.Empty;
        V_SpinBonusBtn = string.Empty;
        V_EnterSound = string.Empty;
        V_MiniGameType = string.Empty;
        V_Mulitiply = string.Empty;
        V_Clone = string.Empty;

        V_BoxAnimType = 0;
        V_BoxAnimTypeNew = string.Empty;

        V_SpeedUpAnimName = string.Empty;
        V_SpeedUpSoundName = string.Empty;
        V_SpeedFiveSoundName = string.Empty;
        // Set to the text 0 rather than empty, unlike the fields around it.
        V_SpeedScattarNum = "0";
        V_SpeedUpType = string.Empty;
        V_FirstSpeedUpAnimName = string.Empty;
        V_FirstSpeedUpAnimName2 = string.Empty;
        V_FirstSpeedUpAnimNameNew = string.Empty;
        V_NoBonusSpeed = string.Empty;

        V_FreeSpinStartBg = string.Empty;
        V_FreeSpinStartPosNum = string.Empty;
        V_FreeSpinStartPosButton = string.Empty;
        V_FreeSpinStartPosLab = string.Empty;
        V_FreeSpinEndBg = string.Empty;
        V_FreeSpinEndPosNum = string.Empty;
        V_FreeSpinEndPosCoin = string.Empty;
        V_FreeSpinEndPosButton = string.Empty;
        V_FreeSpinRetrigger = string.Empty;
        V_FreeSpinRetriggerNum = string.Empty;
        #endregion
    }



    /// <summary>
    /// Read-once: a true result also clears m_IsChangeWild. A second read, including one from a
    /// debugger watch, returns false until the flag is set again.
    /// </summary>
    public bool V_IsNeedChangeWild
    {
        get
        {
            if (m_IsChangeWild)
            {
                m_IsChangeWild = false;
                return true;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Read-once in the same way, clearing m_IsChangeWild2 when it returns true.
    /// </summary>
    public bool V_IsNeedChangeWild2
    {
        get
        {
            if (m_IsChangeWild2)
            {
                m_IsChangeWild2 = false;
                return true;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Read-once in the same way, clearing m_IsBigRankWild when it returns true.
    /// </summary>
    public bool V_IsNeedBigRankWild
    {
        get
        {
            if (m_IsBigRankWild)
            {
                m_IsBigRankWild = false;
                return true;
            }
            else
                return false;
        }
    }
    /// <summary>
    /// Returns the live list, so callers see later changes, and ResetRewardLine clears this same
    /// instance. The other list getters below behave the same way.
    /// </summary>
    public List<int> V_ChangeWildIndex
    {
        get
        {
            return m_ChangeWildIndex;
        }
    }
    public List<int> V_ChangeWildIndex2
    {
        get
        {
            return m_ChangeWildIndex2;
        }
    }
    public int V_ChangeWildIcon2
    {
        get
        {
            return m_ChangeWildIcon2;
        }
    }
    public List<int> V_BigRankWildIndex
    {
        get
        {
            return m_BigRankWildIndex;
        }        
    }
    public int V_BigRankWildIcon
    {
        get
        {
            return m_BigRankWildIcon;
        }
    }
    public List<int> V_ChangeWildRow
    {
        get
        {
            return m_ChangeWildRow;
        }
    }
    public ChangeWild V_ChangeWildConfig
    {
        get
        {
            return m_ChangeWildInfo;
        }
    }
    public ChangeWild V_ChangeWildConfig2
    {
        get
        {
            return m_ChangeWildInfo2;
        }
    }
    public PlayTable V_PlayerTable
    {
        get
        {
            return m_PlayerTable;
        }
    }
    public string V_DiamondBarName
    {
        get
        {
            return m_DiamondBarName;
        }
    }
    public string V_TurntableType
    {
        get
        {
            return m_TurntableType;
        }
    }
    public string V_WildScattar
    {
        get
        {
            return m_WildScattar;
        }
    }
    public string V_Respin
    {
        get
        {
            return m_Respin;
        }
    }
    public string V_RespinLab
    {
        get
        {
            return m_RespinLab;
        }
    }
    public string V_DiamondPointName
    {
        get
        {
            return m_DiamondPointName;
        }
    }
    public string V_DiamondBonusName
    {
        get
        {
            return m_DiamondBonusName;
        }
    }
    public string V_ALLjackPotName
    {
        get
        {
            return m_AllJackPotNmae;
        }
    }
    public string V_AllJackPotBonusType
    {
        get
        {
            return m_AllJackPotBonusType;
        }
    }
    public string V_JackPotBarName
    {
        get
        {
            return m_JackPotBarName;
        }
    }
    public string V_OneJackPotName
    {
        get
        {
            return m_OneJackPotName;
        }
    }

    public string V_TimeBarPlay
    {
        get
        {
            return m_TimeBarPlay;
        }
    }

    public int V_OneJackPotType
    {
        get
        {
            return m_OneJackPotType;
        }
    }
    //------------doubleオート-----------
    public List<int> V_DoubleJackPotIconList
    {
        get
        {
            return m_DoubleJackPotIconList;     
        }
    }
    /// <summary>
    /// Reads -1 after ResetSpecRuleVal. The setter stores any value as given.
    /// </summary>
    public int V_SelectedDoubleJackPot
    {
        get
        {
            return m_SelectedDoubleJackPot;
        }
        set
        {
            m_SelectedDoubleJackPot = value;
        }
    }
    //------------doubleオート-----------
    public string V_DragonsBarName
    {
        get
        {
            return m_DragonsBarName;
        }
    }

    public string V_DragonsAnimName
    {
        get
        {
            return m_DragonsAnimName;
        }
    }
    //------------頭文字S-----------
    public string V_FreeSpinTurn
    {
        get
        {
            return m_FreeSpinTurn;
        }
    }
    public string V_HotSymbol
    {
        get
        {
            return m_HotSymbol;
        }
    }
    //------------頭文字P-----------
    public string V_PositionBonus
    {
        get
        {
            return m_PositionBonus;
        }
    }
    //------------頭文字C-----------
    public string V_CompassWild
    {
        get
        {
            return m_CompassWild;
        }
    }
    //------------頭文字W-----------
    public string V_NtoNWild
    {
        get
        {
            return m_NtoNWild;
        }
    }
    //------------頭文字L-----------
    public string V_LineMultipe
    {
        get
        {
            return m_LineMultipe;
        }
    }
    //------------頭文字F-----------
    public int V_FreeSpinSelectType
    {
        get
        {
            return m_FreeSpinSelectType;
        }
    }
    public int V_FreeSpinSelectEffType
    {
        get
        {
            return m_FreeSpinSelectEffType;
        }
    }
    public string V_FreeSpinChangeWild
    {
        get
        {
            return m_FreeSpinChangeWild;
        }
    }
    //------------頭文字P-----------
    public string V_PandaSpcType
    {
        get
        {
            return m_pandaSpcType;
        }
    }
    //------------頭文字C-----------
    public string V_CompassWildNorth
    {
        get
        {
            return m_CompassWildNorth;
        }
    }
    //------------頭文字N-----------
    public string V_New256
    {
        get
        {
            return m_New256;
        }
    }
    //------------頭文字R-----------
    public string V_Reveal
    {
        get
        {
            return m_Reveal;
        }
    }
    //------------頭文字M-----------
    public string V_MiddleBigIcon
    {
        get
        {
            return m_MiddleBigIcon;
        }
    }
    public List<string> V_MiddleBigIconAnimList
    {
        get
        {
            return m_MiddleBigIconAnimList;
        }
    }
    public bool V_IfReveal
    {
        get { return m_IfReveal; }
        set { m_IfReveal = value; }
    }
    public bool V_IfHotSymbolOnce
    {
        get { return m_IfHotSymbolOnce; }
        set { m_IfHotSymbolOnce = value; }
    }
    public bool V_IfCompassWild
    {
        get { return m_IfCompassWild; }
        set { m_IfCompassWild = value; }
    }
    public bool V_IfTurntableScattar
    {
        get { return m_IfTurntableScattar; }
        set { m_IfTurntableScattar = value; }
    }

    public bool V_IfTurntableFreeSpin
    {
        get { return m_IfTurntableFreeSpin; }
        set { m_IfTurntableFreeSpin = value; }
    }
    public int V_TurntableScattarResult
    {
        get { return m_TurntableScattarResult; }
        set { m_TurntableScattarResult = value; }
    }
    /// <summary>
    /// The setter replaces the stored list object. ResetRewardLine then clears the new instance,
    /// not the old one.
    /// </summary>
    public List<int> V_TurntableScattarList
    {
        get { return m_TurntableScattarList; }
        set { m_TurntableScattarList = value; }
    }

    public bool V_IfNtoNWild
    {
        get { return m_IfNtoNWild; }
        set { m_IfNtoNWild = value; }
    }
    public bool V_IfOneJackPotCollect
    {
        get { return m_IfOneJackPotCollect; }
        set { m_IfOneJackPotCollect = value; }
    }
    /// <summary>
    /// No setter, but the live dictionary is returned, so callers can change its contents;
    /// ResetRewardLine empties it.
    /// </summary>
    public Dictionary<int,int> V_OneJackPotPos
    {
        get { return m_OneJackPotPos; }
    }
    public bool V_IfOneJackPotBonus
    {
        get { return m_IfOneJackPotBonus; }
        set { m_IfOneJackPotBonus = value; }
    }
    /// <summary>
    /// Replaceable like V_TurntableScattarList, with the same effect on what ResetRewardLine
    /// clears.
    /// </summary>
    public List<double> V_JackPotOld
    {
        get { return m_JackPotOld; }
        set { m_JackPotOld = value; }
    }
    public int V_OneJackPotBonusType
    {
        get { return m_OneJackPotBonusType; }
    }
    public double V_OneJackPotBonusValue
    {
        get { return m_OneJackPotBonusValue; }
    }

    public bool V_IfMiddleBigIcon
    {
        get { return m_IfMiddleBigIcon; }
        set { m_IfMiddleBigIcon = value; }
    }
    public string V_WildAnim
    {
        get { return m_WildAnim; }
    }
    public string V_NoBonus
    {
        get { return m_NoBonus; }
    }
    public string V_NewWildAnim
    {
        get { return m_NewWildAnim; }
    }
    public int V_BeforeBigWinEff
    {
        get { return m_BeforeBigWinEff; }
    }
    public string V_LockWildSound
    {
        get { return m_LockWildSound; }
    }
    public int V_FreeSpinBigWild
    {
        get { return m_FreeSpinBigWild; }
    }
    public string V_BgTitle
    {
        get { return m_BgTitle; }
    }
    public string V_BgTitleList
    {
        get { return m_BgTitleList; }
    }
    public string V_FreespinWildSound
    {
        get { return m_FreeSpinWildSound; }
    }
    public string V_HighIcon
    {
        get { return m_HighIcon; }
    }
    public string V_HighIcon6
    {
        get { return m_HighIcon6; }
    }
    public string V_BigAnim
    {
        get { return m_BigAnim; }
    }
    public string V_LongAnimNew
    {
        get { return m_LongAnimNew; }
    }
    public EM_SlotPanelType V_SlotPanel
    {
        get { return m_SlotPanel; }
    }
    public List<string> V_SlotIcon
    {
        get { return m_SlotIcon; }
    }

    public string V_BGAndSpinMusic
    {
        get { return m_BGAndSpinMusic; }
    }

    public List<string> V_MultiWild
    {
        get { return m_MultiWild; }
    }

    public string V_MutilHigh
    {
        get { return m_MutilHigh; }
    }

    /// <summary>
    /// ResetRewardLine zeroes m_TimeBarTime, m_TimeBarType, m_TimeBarGo and the three bonus
    /// counters.
    /// </summary>
    public int V_TimeBarTime
    {
        set { m_TimeBarTime = value; }
        get { return m_TimeBarTime; }
    }
    public int V_TimeBarType
    {
        get { return m_TimeBarType; }
    }
    public int V_TimeBarGo
    {
        set { m_TimeBarGo = value; }
        get { return m_TimeBarGo; }
    }
    /// <summary>
    /// m_TimeBarAll is not among the values ResetRewardLine zeroes.
    /// </summary>
    public int V_TimeBarAll
    {
        get { return m_TimeBarAll; }
    }

    public int V_TimeBarBonusC
    {
        get { return m_TimeBarBonusC; }
    }
    public int V_TimeBarBonusT
    {
        get { return m_TimeBarBonusT; }
    }
    public int V_TimeBarBonusAll{
        set { m_TimeBarBonusAll = value; }
        get { return m_TimeBarBonusAll; }
    }
    /// <summary>
    /// None of the DailyBar fields is reset by ResetRewardLine or ResetSpecRuleVal.
    /// </summary>
    public string V_DailyBarScr
    {
        get { return m_DailyBarScr; }
    }
    public int V_DailyBarType
    {
        get { return m_DailyBarType; }
    }
    public int V_DailyBarGo
    {
        get { return m_DailyBarGo; }
    }
    public int V_DailyBarAll
    {
        get { return m_DailyBarAll; }
    }

    public int V_DailyBarBonusC
    {
        get { return m_DailyBarBonusC; }
    }
    public int V_DailyBarBonusAll
    {
        set { m_DailyBarBonusAll = value; }
        get { return m_DailyBarBonusAll; }
    }
    
    /// <summary>
    /// Backed by m_ShowSpecImgName; ResetSpecRuleVal empties it through this setter.
    /// </summary>
    public string V_SpecShowImg
    {
        set { m_ShowSpecImgName = value; }
        get { return m_ShowSpecImgName; }
    }
    public CombBlock V_CombBlockInfo
    {
        get { return m_CombAnimInfo; }
    }
    
    /// <summary>
    /// Read-once: returns the current block type and sets m_BlockType back to None, so a second
    /// read gives None.
    /// </summary>
    public  EM_IconBlockType V_IconBlock
    {
        get
        {
            var block = m_BlockType;
            m_BlockType = EM_IconBlockType.None;
            return block;
        }
    }
    public int V_BlockStartIconIndex
    {
        get { return m_BlockIconIndex; }
    }
    public Dictionary<int, string> V_BigIconAdminInfo
    {
        get { return m_BigIconAdminInfo; }
    }
    public List<int> V_BigIconAdminInfoKeys
    {
        get { return m_BigIconAdminInfoKeys; }
    }
    public string V_BigIconAdminEffType
    {
        get { return m_BigIconAdminEffType; }
    }

    public List<int> V_BigIconAdminIndexKeys
    {
        get { return m_BigIconAdminIndexKeys; }
    }
    /// <summary>
    /// Read-once: returns the stored type and sets m_BigIconAdminType back to None.
    /// </summary>
    public EM_BigAdminType V_BigIconAdminType
    {
        get 
        {
            var type = m_BigIconAdminType;
            m_BigIconAdminType = EM_BigAdminType.None;
            return type;
        }
    }
    public int V_BigIconAdminIndex
    {
        get { return m_BigIconAdminIndex; }
    }
    public int V_BigIconAdminIndexType
    {
        get { return m_BigIconAdminIndexType; }
    }
    public int V_BigIconVideo
    {
        get { return m_BigIconVideo; }
    }
    /// <summary>
    /// Read-once: returns whether the movie is pending and clears m_IsPlayCombMovie.
    /// </summary>
    public bool V_PlayCombMovie
    {
        get
        {
            var isPlay = m_IsPlayCombMovie;
            m_IsPlayCombMovie = false;
            return isPlay;
        }
    }


    //---lockMethord------
    private void CheckLockWild(string LockPos)
    {
        // LockPos is a comma-separated list of positions that replaces V_LockWildIndex entirely.
        // Each entry goes through int.Parse, so an empty string, a trailing comma or a non-integer
        // entry throws FormatException.
        string[] posList = LockPos.Split(new char[] { ',' });
        List<int> posNowList = new List<int>();

        int LockRow = 0;
        // New positions are sought only when the list grew; a same-length list with different
        // positions adds no sound entries. For example, with current [1,4] and LockPos "1,4,7",
        // posNowList becomes [7].
        if (posList.Length > V_LockWildIndex.Count)
        {
            for (int i = 0; i < posList.Length; i++)
            {
                if (!V_LockWildIndex.Contains(int.Parse(posList[i])))
                {
                    posNowList.Add(int.Parse(posList[i]));
                }
            }
        }
        if (posNowList.Count > 0)
        {
            for (int i = 0; i < posNowList.Count; i++)
            {
                // Integer division groups positions in blocks of three: 7 gives 2. Each block
                // number enters V_LockWildSoundList at most once, and this method never clears
                // that list.
                LockRow = posNowList[i] / 3;
                if (!V_LockWildSoundList.Contains(LockRow))
                {
                    V_LockWildSoundList.Add(LockRow);
                }
            }
        }
        // The old contents are replaced only after the comparison above, which needs them.
        V_LockWildIndex.Clear();
        for (int i = 0; i < posList.Length; i++)
        {
            V_LockWildIndex.Add(int.Parse(posList[i]));
        }
    }
    /// <summary>
    /// Clears the positions but not V_LockWildSoundList. The next CheckLockWild then compares
    /// against zero entries, so any non-empty input treats every position as new.
    /// </summary>
    private void CleanAllLockWild()
    {
        V_LockWildIndex.Clear();
    }

    private void CheckLockIcon(string LockPos)
    {
        // Same steps as CheckLockWild, applied to V_LockIconIndex and V_LockIconSoundList, with
        // the same parsing and growth rules.
        string[] posList = LockPos.Split(new char[] { ',' });
        List<int> posNowList = new List<int>();
        int LockRow = 0;
        if (posList.Length > V_LockIconIndex.Count)
        {
            for (int i = 0; i < posList.Length; i++)
            {
                if (!V_LockIconIndex.Contains(int.Parse(posList[i])))
                {
                    posNowList.Add(int.Parse(posList[i]));
                }
            }
        }
        if (posNowList.Count > 0)
        {
            for (int i = 0; i < posNowList.Count; i++)
            {
                LockRow = posNowList[i] / 3;
                if (!V_LockIconSoundList.Contains(LockRow))
                {
                    V_LockIconSoundList.Add(LockRow);
                }
            }
        }
        V_LockIconIndex.Clear();
        for (int i = 0; i < posList.Length; i++)
        {
            V_LockIconIndex.Add(int.Parse(posList[i]));
        }
    }
    private void CleanAllLockIcon()
    {
        // As with CleanAllLockWild, V_LockIconSoundList is kept.
        V_LockIconIndex.Clear();
    }

    //---lockMethord------


    private void CheckLongIcon2()
    {
        // RowIconStart is the offset of the current row's first cell in m_slotsIcon, the sum of
        // m_IconEachRow over earlier rows. With 3 cells per row, row 2 starts at 6.
        int RowIconStart = 0;
        int LongIconStart = -1;

        for (int i = 0; i < m_RowCount; i++)
        {
            // Finds and records at most one long icon per row. Rows without one leave
            // m_BigIconInRow and m_BigIconStartIndex as they were.
            LongIconStart = IsExitsBigIconInRow2(i, RowIconStart);
            if (LongIconStart > -1)
            {
                ChangeResultForBigIcon2(i, LongIconStart, RowIconStart);
            }
            RowIconStart += m_IconEachRow[i];
        }
    }
    private int LongIconStartIndex2(int row, int BigIcon, int startIndex)
    {
        // Counts matching cells of the row, whether adjacent or not. With the top cell matching,
        // the result is the count minus one: for n = 3, cells [B,B,x] give 1. Otherwise k matches
        // below the top map to 2n - k: [x,B,B] gives 4 and [x,x,B] gives 5. Values below n
        // therefore mean the icon touches the top, and values of n or more mean it touches the
        // bottom.
        int index = -1;
        if (m_slotsIcon[startIndex] == BigIcon)
        {
            index++;
            for (int j = 1; j < m_IconEachRow[row]; j++)
            {
                if (m_slotsIcon[startIndex + j] == BigIcon)
                {
                    index++;
                }
            }
            m_BigIconInRow[row] = BigIcon;
        }
        else
        {
            for (int j = 1; j < m_IconEachRow[row]; j++)
            {
                if (m_slotsIcon[startIndex + j] == BigIcon)
                {
                    index++;
                }
            }
            if (index != -1)
            {
                index = m_IconEachRow[row] * 2 - index - 1;
                m_BigIconInRow[row] = BigIcon;
            }
            else
            {
                // Reached only when no cell below the top matches; the row is marked as having no
                // long icon and -1 is stored as its start.
                m_BigIconInRow[row] = -1;
            }
        }
        // Both lists are indexed by row and need more than row entries, which ResetRewardLine's
        // first call provides for rows 0 to 4.
        m_BigIconStartIndex[row] = index;
        return index;
    }


    // 根据行和位置取得现在需要的图标
    // row：行
    public string F_IsNeedChangeForBigIcon(int row, int index)
    {
        // row must be a valid index of m_BigIconInRow; unlike F_GetExitsBigIconByRow, there is no
        // bounds check here.
        int BigIcon = m_BigIconInRow[row];
        if (BigIcon != -1)
        {
            // The recorded id must still be a key of m_CanShowLongIcon, or the dictionary lookup
            // throws KeyNotFoundException.
            int BigIconShowIndexLong = m_CanShowLongIcon[BigIcon].show.Count;
            int BigIconShowIndexStart = m_BigIconStartIndex[row];
            // The accepted window is (start - count, start]. With start 1 and four show entries,
            // index 1 gives show[0] and index 0 gives show[1]. With start 4, indexes 4 down to 1
            // give show[0] to show[3].
            int BigIconShowIndexEnd = m_BigIconStartIndex[row] - m_CanShowLongIcon[BigIcon].show.Count;
            if (index <= BigIconShowIndexStart && index > BigIconShowIndexEnd)
            {
                return m_CanShowLongIcon[BigIcon].show[BigIconShowIndexStart - index];
            }
        }
        // The text -1 is returned when the row has no long icon or index falls outside the window.
        return "-1";
    }

    /// <summary>
    /// 变换图标
    /// </summary>
    /// <param name="row">第几转</param>
    /// <param name="LongStart">变换图标起始坐标</param>
    /// <param name="RowIconStart">第一行坐标在m_slotsIcon中的位置</param>
    private void ChangeResultForBigIcon2(int row, int LongStart, int RowIconStart)
    {
        // Reads the id LongIconStartIndex2 just stored for this row, so it must run after that
        // call.
        int LongIdNow = F_GetExitsBigIconByRow(row);
        // ExtraNum is how many bottom cells the icon fills. With n = 3 and LongStart 4, 4 % 3 = 1
        // and 3 - 1 = 2.
        int ExtraNum = LongStart % m_IconEachRow[row];
        ExtraNum = m_IconEachRow[row] - ExtraNum;
        // A start below n covers the top: cell i gets show[LongStart - i], so LongStart 2 writes
        // show[2], show[1], show[0] into cells 0, 1, 2. A start of 2n - k (k matches below the
        // top) writes its k bottom cells: cell n - i gets show[i] for i = 1..k. Each entry must
        // parse as an int.
        if (LongStart < m_IconEachRow[row])
        {
            // This branch needs show to hold at least LongStart + 1 entries. The other branch
            // reads show[1] through show[ExtraNum], so it needs ExtraNum + 1 entries; fewer throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i <= LongStart; i++)
            {
                m_slotsIcon[RowIconStart + i] = int.Parse(m_CanShowLongIcon[LongIdNow].show[LongStart - i]);
            }
        }
        else
        {
            for (int i = 1; i <= ExtraNum; i++)
            {
                m_slotsIcon[RowIconStart + m_IconEachRow[row] - i] = int.Parse(m_CanShowLongIcon[LongIdNow].show[i]);
            }
        }
    }

    private int IsExitsBigIconInRow2(int rowNum, int RowIndex)
    {
        int iconnum = 0;
        int index = 0;
        int startIndex = -1;
        // Scans from the row's top cell and stops at the first id that is a key of
        // m_CanShowLongIcon; later long icons in the same row are not examined.
        for (int i = 0, iMax = m_IconEachRow[rowNum]; i < iMax; i++)
        {
            index = RowIndex + i;
            iconnum = m_slotsIcon[index];
            if (m_CanShowLongIcon.ContainsKey(iconnum))
            {
                // The row's start offset, not the matching cell, is passed on, because
                // LongIconStartIndex2 rescans the whole row.
                startIndex = LongIconStartIndex2(rowNum, iconnum, RowIndex);
                break;
            }
        }
        // Stays -1 when no cell of the row holds a long-icon id.
        return startIndex;
    }

    public int F_GetExitsBigIconByRow(int rowNum)
    {
        // A row outside the list, such as 5 or -1, gives -1, the same value as a row with no long
        // icon.
        if (m_BigIconInRow.Count > rowNum && rowNum >= 0)
        {
            return m_BigIconInRow[rowNum];
        }
        else
            return -1;
    }

    public int F_GetExitsBigIconStartByRow(int rowNum)
    {
        // The same bounds rule applies; -1 also means no start was recorded for the row.
        if (m_BigIconStartIndex.Count > rowNum && rowNum >= 0)
        {
            return m_BigIconStartIndex[rowNum];
        }
        else
            return -1;
    }
}
