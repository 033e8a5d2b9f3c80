/// <summary>
/// Lets a popup say whether the back key may close it.
/// </summary>
public interface IPopup
{
    bool IsCloseable();
    void CloseByEscKey();
}
