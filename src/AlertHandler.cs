/// <summary>
/// Contract for showing an alert, optionally with a string parameter.
/// </summary>
public interface AlertHandler{
    void F_ShowAlert(string Parameter = "");
}
