/*
 * Shows a promotion popup when the server config enables it. Start launches a coroutine only if
 * the shown flag is not yet set. The coroutine waits for the server config, checks the ad flag and
 * both addresses, then loads the image from a cached file or downloads and caches it. SetImage
 * builds the sprite, opens the popup through CMenuManager and sets the flag that Start checks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class CPromotionPopupCtrl : MonoBehaviour
{
    public Image _gameImage;
    public CMenuOpener _menuOpener;
    public string _appUrl;

    void Start()
    {
        if (!CSystemConstant.IS_SHOW_PROMOTION_POPUP)
        {
            StartCoroutine(LoadPromotionPopupConfig());
        }

    }

    IEnumerator LoadPromotionPopupConfig()
    {
        while (!CSystemConstant.IS_LOAD_SERVER_CONFIG)
        {
            // Yields once per frame until the config flag is set. There is no timeout, so it can
            // wait indefinitely.
            yield return true;
        }

        string isAd = CConfigLoader._instance._isAd;
        string appUrl = CConfigLoader._instance._appUrl;
        string imgUrl = CConfigLoader._instance._imgUrl;
        Debug.Log("================ isAd = " + isAd);

        // Only the exact string 1 enables the popup. Null or any other value stops here.
        if (!"1".Equals(isAd))
        {
            Debug.Log("Not Use Promotion Ad Popup");
            yield break;
        }

        // The image address must contain a slash, because the cache file name is taken from its
        // last segment.
        if (string.IsNullOrEmpty(appUrl) || string.IsNullOrEmpty(imgUrl) || imgUrl.LastIndexOf("/") == -1)
        {
            Debug.LogWarning("url is not valid, imgUrl = " + imgUrl + ", appUrl = " + appUrl);
            yield break;
        }

        _appUrl = appUrl;

        // The cache path is the persistent data folder plus everything from the last slash onward,
        // so an address ending in /promo.png is cached as promo.png in that folder.
        string imgFilePath = string.Format("{0}{1}", Application.persistentDataPath, imgUrl.Substring(imgUrl.LastIndexOf("/")));
        Debug.Log("imgFilePath = " + imgFilePath);

        if (File.Exists(imgFilePath))
        {
            Debug.Log("imgFile is exist");
            byte[] imgBytes = File.ReadAllBytes(imgFilePath);
            // A zero-sized texture is created, and LoadImage resizes it to match the decoded
            // image.
            Texture2D newTexture = new Texture2D(0, 0);
            newTexture.LoadImage(imgBytes);
            SetImage(newTexture);

            yield break;
        }
        else
        {
            Debug.Log("imgFile is not exist");
            using (WWW imgWWW = new WWW(imgUrl))
            {
                yield return imgWWW;

                if (string.IsNullOrEmpty(imgWWW.error))
                {
                    // On success the bytes are written to the cache path, so a later run reads the
                    // file instead of downloading it.
                    File.WriteAllBytes(imgFilePath, imgWWW.bytes);
                    SetImage(imgWWW.texture);
                }
                else
                {
                    Debug.LogWarning("img download error, imgWWW.error = " + imgWWW.error);
                }
            }
        }
    }

    protected void SetImage(Texture2D texture)
    {
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        _gameImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        CMenuManager.instance.OpenMenu(_menuOpener);
        CSystemConstant.IS_SHOW_PROMOTION_POPUP = true;
    }

    public void OnClickMoveUrl()
    {
        Application.OpenURL(_appUrl);
    }
}
