using System.Collections.Generic;
using Facebook;
using UnityEngine;

/// <summary>
/// One friend who plays, in the friends popup's grid (InviteFriend_pre): the friend at that place
/// of the sorted list (LevelDB.V_FBFriend), with name, level and Facebook head.
/// </summary>
public class FriendListBox_pre : ViewBase
{
    public UISprite Icon;
    public UILabel NameLab;
    public UILabel LevelLab;

    private string m_FBId = string.Empty;

    public void F_CreatFriendBox(int index)
    {
        safeUseDB();
        int i = 0;
        foreach (KeyValuePair<string, List<string>> friend in m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriend)
        {
            if (i++ == index)
            {
                m_FBId = friend.Key;
                NameLab.text = friend.Value[0];
                LevelLab.text = friend.Value[1];
                FB.API(FaceBookHelper.GetPictureURL(m_FBId, 64, 64), HttpMethod.GET, Picture_Callback);
                return;
            }
        }
    }

    void Picture_Callback(FBResult result)
    {
        if (result.Error == null && Icon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(Icon, result.Texture, m_FBId, "AllPngWH", "FBHead");
        }
    }
}
