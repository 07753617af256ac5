/// <summary>
/// Base of the game's data stores, which DBManager holds: each keeps what the server's replies
/// say and reaches the managers through the shared ControlManager.
/// </summary>
public class DataBase
{
    protected static ControlManager m_ControlMgr
    {
        get { return ViewBase.m_ControlMgr; }
    }

    public virtual void F_InitData()
    {
    }

    protected virtual void CheckAllDataReal()
    {
    }

    public virtual void F_GetGameDataFromServer()
    {
    }

    public virtual void F_ReSetData()
    {
    }
}
