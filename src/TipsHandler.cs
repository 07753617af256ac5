/// <summary>
/// 提示框接口每个继承该接口的都应具有该功能
///
/// </summary>
public interface TipsHandler{
    /// <summary>
    /// Implemented by any prompt box; the text defaults to empty.
    /// </summary>
    void F_ShowTip(string Parameter="");
}
