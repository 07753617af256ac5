using UnityEngine;

/// <summary>
/// The background behind the level's information board: a click on it closes the board.
/// </summary>
public class PlayTableSonBG_pre : ViewBase
{
    public UISprite BackGround;
    private GameObject m_Father;

    public void F_InitPlayTable(string backGround, string backGroundName)
    {
        BackGround.spriteName = backGround == string.Empty ? backGroundName : backGround;
    }

    public void F_InitPlayTableFather(GameObject father)
    {
        m_Father = father;
    }

    void OnClick()
    {
        m_Father.SendMessage("OnClickClose");
    }
}
