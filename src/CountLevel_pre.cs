/*
 * Builds a level-progress strip inside a popup: a left and a right level icon, up to three
 * intermediate level slots between them, and the player's current slot highlighted. InitCountLevel
 * fills the title and the next-level exp, bonus and bet labels at once, but it only stores the
 * levels, icon names and mode flag. It must therefore run before Unity calls Start, which reads
 * them. Start finds each end icon in the prefab atlases, then in icon files in resources, and
 * otherwise hides that end and narrows the background. It then chooses a layout from the number of
 * intermediate levels and the player's offset from the left level, and sets labels, the highlight
 * sprite, effect objects and offsets. OnClickClose forwards a click to the parent object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CountLevel_pre : ViewBase
{
    /// <summary>
    /// 标题文字
    /// </summary>
    public UILabel TitleLab;
    /// <summary>
    /// 左边那个挪动的
    /// </summary>
    public GameObject MoveLeftObj;
    /// <summary>
    /// 背景的图片
    /// </summary>
    public UISprite BackGround;
    /// <summary>
    /// Stretched to 510 or 610 and moved right 50 or 100 when there are two or three intermediate
    /// levels; with fewer it keeps its prefab size and place.
    /// </summary>
    public Transform BackGroundLine;
    public UISprite MoveUpLeft;
    public UISprite MoveUpRight;
    /// <summary>
    /// 最左左边那个关卡图标
    /// </summary>
    public GameObject MoveDown;
    /// <summary>
    /// Searched in array order for the left and right icon names; the first atlas that contains a
    /// name supplies that icon.
    /// </summary>
    public UIAtlas[] PrefabIconAtlas;
    public UISprite MissionIconLeft;
    public UISprite MissionIconRight;
    public Transform CloseBtn;
    public GameObject RightIcon;
    public GameObject Move;
    public GameObject MoveUp;
    public UILabel LabExp;
    public UILabel LabBonus;
    public UILabel LabBet;
    /// <summary>
    /// The three intermediate-slot objects; Start activates as many as m_MiddleCount, counting from
    /// index 0.
    /// </summary>
    public List<GameObject> ObjMiddle;
    /// <summary>
    /// Indexed by slot: 0 is the left end, 1 to 3 the intermediate slots, 4 the right end. Start
    /// activates the pair around the player's slot, then turns 0 or 4 back off when that end's icon
    /// is missing.
    /// </summary>
    public List<GameObject> EffForm;
    /// <summary>
    /// Indexed by the player's slot offset (0 to 3); only the entry for the current offset is
    /// activated.
    /// </summary>
    public List<GameObject> EffTo;
    /// <summary>
    /// Indexed by the player's slot offset; the entry at that offset gets the m_Btn sprite to mark
    /// the current level.
    /// </summary>
    public List<UISprite> ImgMiddle;
    /// <summary>
    /// Same slot indexing as EffForm: index 0 shows the left level, 4 the right level, and 1 to 3
    /// the levels between.
    /// </summary>
    public List<UILabel> LabLevel;
    /// <summary>
    /// Number of levels strictly between the left and right level. Start lays out only 0 to 3; any
    /// other value leaves the middle as it is in the prefab.
    /// </summary>
    private int m_MiddleCount;
    private int m_StartLevel;
    /// <summary>
    /// Player's offset from the left level, m_MyLevel minus m_StartLevel. It equals m_MiddleCount
    /// when the player is on the last slot before the right level.
    /// </summary>
    private int m_NowLevelPos;
    /// <summary>
    /// Sprite name assigned to the ImgMiddle entry of the player's current slot.
    /// </summary>
    private string m_Btn = "Btn";
    private string m_LeftName = string.Empty;
    private string m_RightName = string.Empty;
    /// <summary>
    /// Mode flag from InitCountLevel. When true, the background height becomes 228, the close
    /// button stays put and the whole popup is shifted instead. When false, the height is 261 and
    /// the close button follows every width change.
    /// </summary>
    private bool m_ifLevel;
    /// <summary>
    /// Cleared when the matching end icon can't be found. At the end of Start this hides that end's
    /// effect object and, in level mode, re-centres the popup.
    /// </summary>
    private bool m_IfLeftEff = true;
    private bool m_IfRightEff = true;
    private int m_MyLevel;
    /// <summary>
    /// Levels the pop windows MIDDLE count.
    /// </summary>
    /// <param name="MyLevel">my level</param>
    /// <param name="leftLevel">Left level.</param>
    /// <param name="rightLevel">Right level.</param>
    /// <param name="leftName">Left name.</param>
    /// <param name="rightName">Right name.</param>
    public void InitCountLevel(int MyLevel, int leftLevel, int rightLevel, string leftName, string rightName, string NextLevelExp,string NextLevelBonus,string NextLevelBet, bool IfLevel = false)
    {
        // The title formats string 60063 with the next level number, MyLevel + 1. The fields set
        // below are only read later by Start.
        TitleLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60063), MyLevel + 1);
        m_MyLevel = MyLevel;
        m_ifLevel = IfLevel;
        m_StartLevel = leftLevel;

        // Example: left 10 and right 13 leave 11 and 12 between them, giving 2; adjacent levels
        // give 0.
        m_MiddleCount = rightLevel - leftLevel - 1;
        m_LeftName = leftName;
        m_RightName = rightName;
        LabExp.text = NextLevelExp;
        LabBonus.text = NextLevelBonus;
        LabBet.text = NextLevelBet;
    }
    // Use this for initialization
    private void Start()
    {
        safeUseDB();
        string AddPath = string.Empty;
        m_IfLeftEff = true;
        m_IfRightEff = true;
        // The first pass only tests whether any atlas holds the left sprite name. The second pass
        // then takes the first atlas that does.
        bool bInAtlas = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
            {
                bInAtlas = true;
            }
        }

        if (bInAtlas)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
                {
                    MissionIconLeft.atlas = PrefabIconAtlas[i];
                    break;
                }
            }

            MissionIconLeft.spriteName = m_LeftName;
        }
        else
        {
            // Fallback when no atlas holds the name: try a loose file icon/<name>.png in
            // resources, then icon/<name>Come.png.
            AddPath = "icon/" + m_LeftName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(AddPath))
            {
                Texture2D tx2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(AddPath);
                // Both branches make the same call, so m_ifLevel has no effect on how the icon is
                // loaded.
                if (m_ifLevel)
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, AddPath, tx2d, "AllPngWH", "icon");
                }
                else
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, AddPath, tx2d, "AllPngWH", "icon");
                }
            }
            else
            {
                AddPath = "icon/" + m_LeftName + "Come.png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(AddPath))
                {
                    Texture2D tx2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(AddPath);
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, AddPath, tx2d, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, AddPath, tx2d, "AllPngWH", "icon");
                    }
                }
                else
                {
                    // Neither an atlas sprite nor a file was found, so the left end is hidden.
                    // MoveLeftObj moves 90 to the left and the background narrows by 90, with its
                    // y scale reset to the fixed height for the mode.
                    MissionIconLeft.enabled = false;
                    MoveLeftObj.transform.localPosition = new Vector3(MoveLeftObj.transform.localPosition.x - 90f, MoveLeftObj.transform.localPosition.y, MoveLeftObj.transform.localPosition.z);
                    m_IfLeftEff = false;
                    if (m_ifLevel)
                    {
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 228, 1);
                    }
                    else
                    {
                        CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 261, 1);
                    }
                }
            }
        }

        // Applied whether or not an icon was found, so both ends end up at 180 by 180.
        MissionIconLeft.transform.localScale = new Vector3(180f, 180f, 1);

        // Same lookup for the right end. Its missing-icon branch leaves MoveLeftObj where it is.
        // It narrows the background from its current width, so with both icons missing the
        // background shrinks by 180 in total.
        bInAtlas = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
            {
                bInAtlas = true;
            }
        }

        if (bInAtlas)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
                {
                    MissionIconRight.atlas = PrefabIconAtlas[i];
                    break;
                }
            }

            MissionIconRight.spriteName = m_RightName;
        }
        else
        {
            AddPath = "icon/" + m_RightName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(AddPath))
            {
                Texture2D tx2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(AddPath);
                if (m_ifLevel)
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, AddPath, tx2d, "AllPngWH", "icon");
                }
                else
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, AddPath, tx2d, "AllPngWH", "icon");
                }
            }
            else
            {
                AddPath = "icon/" + m_RightName + "Come.png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(AddPath))
                {
                    Texture2D tx2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(AddPath);
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, AddPath, tx2d, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, AddPath, tx2d, "AllPngWH", "icon");
                    }
                }
                else
                {
                    MissionIconRight.enabled = false;
                    m_IfRightEff = false;
                    if (m_ifLevel)
                    {
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 228, 1);
                    }
                    else
                    {
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90f, 261, 1);
                        CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90f, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                    }
                }
            }
        }
        MissionIconRight.transform.localScale = new Vector3(180f, 180f, 1);



        // Example: m_MyLevel 11 with left level 10 gives offset 1. The branches below handle
        // offsets 0 up to m_MiddleCount; any other offset sets no labels, highlight or effects.
        m_NowLevelPos = m_MyLevel - m_StartLevel;
        // No intermediate levels: the middle objects are hidden, ImgMiddle[0] is highlighted, and
        // only the end labels (start and start + 1) are filled. MoveDown shifts right 150 whatever
        // the offset.
        if (m_MiddleCount == 0)
        {
            ObjMiddle[0].SetActive(false);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            ImgMiddle[0].spriteName = m_Btn;
            EffForm[0].SetActive(true);
            EffForm[4].SetActive(true);
            LabLevel[0].text = m_StartLevel.ToString("n0");
            LabLevel[4].text = (m_StartLevel + 1).ToString("n0");
            MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            if (m_ifLevel)
            {
                // Level mode centres the shorter strip by shifting the whole popup right 100. The
                // two-slot case shifts it 50 and the three-slot case not at all.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + 100, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
        else if (m_MiddleCount == 1)
        {
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                // Labels run upward from m_StartLevel with n0 grouping, so 1234 shows as 1,234 in
                // a culture that groups with commas. In every branch LabLevel[4] is the right
                // level, start + m_MiddleCount + 1.
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                // Player on the last slot before the right level: MoveUpRight replaces MoveUpLeft
                // and MoveDown shifts right 150. The last-slot branches of the other counts do the
                // same.
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }

            if (m_ifLevel)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + 100, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
        else if (m_MiddleCount == 2)
        {
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(false);

            // Each intermediate slot past the first adds 100 of width. The background, and outside
            // level mode the close button, grow by 100 here and by 200 for three slots, and
            // RightIcon moves to x 100 or 200.
            if (m_ifLevel)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + 50, this.transform.localPosition.y, this.transform.localPosition.z);
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100, 228, 1);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100, 261, 1);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 100, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(510, 3, 1);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 50, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(100, 0, 0);
            // Move goes to x = 100 times the offset, capped at m_MiddleCount - 1 slots. Offsets 1
            // and 2 here both give 100; with three slots, offsets 1, 2 and 3 give 100, 200 and
            // 200.
            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                // Example: left 10, right 13, player 11. Slot 1 is highlighted, EffForm 1 and 2
                // and EffTo[1] are shown, and the labels read 10, 11, 12 and 13.
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
                Move.transform.localPosition = new Vector3(100, 0, 0);
            }
            else if (m_NowLevelPos == 2)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;
                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[2].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
                Move.transform.localPosition = new Vector3(100, 0, 0);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
        }
        else if (m_MiddleCount == 3)
        {
            // Three intermediate slots activate every ObjMiddle entry and fill LabLevel indices 0
            // through 4.
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(true);

            if (m_ifLevel)
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200, 228, 1);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200, 261, 1);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 200, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(610, 3, 1);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 100, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(200, 0, 0);
            if (m_NowLevelPos == 0)
            {

                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(100, 0, 0);
            }
            else if (m_NowLevelPos == 2)
            {
                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[3].SetActive(true);
                EffTo[2].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(200, 0, 0);
            }
            else if (m_NowLevelPos == 3)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;
                ImgMiddle[3].spriteName = m_Btn;
                EffForm[3].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[3].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(200, 0, 0);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150f, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
        }

        // Runs after the layout so it can switch off end effects that the branches above just
        // turned on. In level mode each missing end shifts the popup right 45, half of the 90 the
        // background lost.
        if (!m_IfLeftEff)
        {
            EffForm[0].SetActive(false);
            if (m_ifLevel)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + 45f, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }

        if (!m_IfRightEff)
        {
            EffForm[4].SetActive(false);
            if (m_ifLevel)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + 45f, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnClickClose()
    {
        // Forwards the click as an OnClick message to the parent. DontRequireReceiver stops Unity
        // from logging an error when no parent component handles it.
        transform.parent.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
