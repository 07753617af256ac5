using System.Collections.Generic;

/// <summary>
/// Facebook Graph addresses the game asks for.
/// </summary>
public class FaceBookHelper
{
    /// <summary>
    /// The Graph query of a player's profile picture, e.g. "/1001/picture?width=64&amp;height=64".
    /// </summary>
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        List<string> args = new List<string>();
        if (width != null)
        {
            args.Add("width=" + width);
        }
        if (height != null)
        {
            args.Add("height=" + height);
        }
        if (type != null)
        {
            args.Add("type=" + type);
        }
        return "/" + facebookID + "/picture" + (args.Count > 0 ? "?" + string.Join("&", args.ToArray()) : string.Empty);
    }
}
