/// <summary>
/// Items the player can use on a spin; the number is sent as the spin's prop id, the same ids as
/// EM_PropType and the prop counts the server keeps (1001 wild, 1002 double coin).
/// </summary>
public enum EM_ItemID
{
    FIXED = 1001,           // wild potion: fixes wilds on the reels
    LUCKYCOINBIG = 1002,    // double coin potion
}
