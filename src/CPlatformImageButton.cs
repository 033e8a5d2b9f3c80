/*
 * On Awake, the assigned image always shows the Android sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPlatformImageButton : MonoBehaviour
{
    public Image _uiImage;
    public Sprite _androidImage;
    public Sprite _iosImage;

    void Awake()
    {
        _uiImage.sprite = _androidImage;
    }

}
