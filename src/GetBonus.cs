/// <summary>
/// The daily bonus collect: EM_State numbers the answers LevelDB sends with CollectOk.
/// </summary>
public class GetBonus : ViewBase
{
    public enum EM_State
    {
        FreeCall = 0,   // the wheels' state came back
        FreeCC = 1,     // the free wheel was spun: its coins and VIP multiplier came back
        Fail = 2,       // no answer
    }
}
