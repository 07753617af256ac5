using UnityEngine;
using NetManager;

/// <summary>
/// The game's Facebook side: login, and the player's name and friends, each answered to the
/// caller's callback with the Facebook reply.
/// </summary>
public class FBHelper : MonoBehaviour
{
    /// <summary>
    /// Logs in; only a login that succeeds calls back.
    /// </summary>
    public void FB_CallFBLogin(RequestCallbackStringTable callBack)
    {
        FB.Login("public_profile,user_friends", result =>
        {
            if (FB.IsLoggedIn && callBack != null)
            {
                callBack(result.Text);
            }
        });
    }

    /// <summary>
    /// Asks for the player's name, then the friends; each answer goes to the callback.
    /// </summary>
    public void FB_GetUserNickNameAndFriend(RequestCallbackStringTable callBack)
    {
        FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, result => callBack(result.Text));
        FB.API("/me/friends", Facebook.HttpMethod.GET, result => callBack(result.Text));
    }
}
