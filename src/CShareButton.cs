/*
 * Opens the native share sheet with a localized text when OnClickButton is called.
 */
using UnityEngine;

public class CShareButton : MonoBehaviour
{
    public Texture2D _texture;

    public void OnClickButton()
    {
        EasyMobile.MobileNativeShare.ShareText(GetText("Popup/ShareText"), string.Empty);
    }

    protected string GetText(string src)
    {
        string translation = I2.Loc.ScriptLocalization.Get(src);
        if (translation == null)
        {
            Debug.LogError("text is null. QuestType =[" + src + "]");
            // A missing translation logs an error, and an empty string is shared instead of null.
            return string.Empty;
        }
        return translation;
    }
}
