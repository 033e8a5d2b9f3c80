/*
 * Shows the icon of the active ring and changes the MP gauge sprite to match its element. Start
 * hides the icon and subscribes to activation changes. It then applies the images at once if the
 * ring group has loaded, or otherwise waits in a coroutine. Coroutines stop when the object is
 * deactivated, so OnEnable restarts the wait while the load is still pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PlatformerPro;

public class CRingImageCtrl : MonoBehaviour
{
    public Image _ringImage;
    public Image _mpGaugeImage;
    public ActivationGroup _ringGroup;

    public Sprite _stoneMp;
    public Sprite _iceMp;
    public Sprite _flameMp;
    public Sprite _thunderMp;

    private bool isWaitingLoad = false;

    void Start()
    {
        _ringImage.enabled = false;
        _ringGroup.Activated += HandleActivationChange;
        if (_ringGroup.IsLoaded)
        {
            //check for preselected items
            ApplyImages();
        }
        else
        {
            isWaitingLoad = true;
            StartCoroutine(WaitDataLoad());
        }
    }

    void OnEnable()
    {
        // On the first enable this runs before Start, when the flag is still false, so only later
        // re-enables restart the wait.
        if (isWaitingLoad)
        {
            StartCoroutine(WaitDataLoad());
        }
    }

    IEnumerator WaitDataLoad()
    {
        while (!_ringGroup.IsLoaded)
        {
            yield return true;
        }
        isWaitingLoad = false;
        //check for preselected items
        ApplyImages();
    }

    protected void ApplyImages(string ringName = null)
    {
        if (ringName == null)
        {
            // With no name given, the first active item is used. An empty or null result leaves
            // the icon as it was and the gauge unchanged.
            ringName = _ringGroup.FirstActiveItem();
        }

        if (!string.IsNullOrEmpty(ringName))
        {
            _ringImage.sprite = CItemSpriteManager.GetSprite(ringName);
            _ringImage.enabled = true;
            // A ring name not listed here still shows its icon but keeps the current gauge sprite.
            switch (ringName)
            {
                case "StoneRing":
                    _mpGaugeImage.overrideSprite = _stoneMp;
                    break;
                case "IceRing":
                    _mpGaugeImage.overrideSprite = _iceMp;
                    break;
                case "FlameRing":
                    _mpGaugeImage.overrideSprite = _flameMp;
                    break;
                case "ThunderRing":
                    _mpGaugeImage.overrideSprite = _thunderMp;
                    break;
                default:
                    break;
            }
        }
    }

    private void HandleActivationChange(object sender, ActivationEventArgs e)
    {
        // The id of the activated item is applied directly, without looking up the group.
        ApplyImages(e.ItemId);
    }
}
