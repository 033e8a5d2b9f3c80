/*
 * Each frame fills an exp bar from the level manager held by the parent CEquipItemCtrl, looked up
 * lazily on first use. At max level, marked by NextExp of 0, the bar is full and the max-level
 * image replaces the upgrade image.
 */
using UnityEngine;
using UnityEngine.UI;

using PlatformerPro;

public class CExpBarCtrl : MonoBehaviour {

    protected CLevelManager _levelManager;
    public Image _expBarImage;
    public Image _imageUpgrade;
    public Image _imageMaxLevel;

    void Update () {

        if (_levelManager == null) {
           _levelManager = GetComponentInParent<CEquipItemCtrl>()._levelManager;
        }

        if (_levelManager.NextExp == 0) {
            // Unity clamps fillAmount to the range 0 to 1, so 100 shows a full bar.
            _expBarImage.fillAmount = 100;
            _imageUpgrade.enabled = false;
            _imageMaxLevel.enabled = true;
        }
        else {
            _imageMaxLevel.enabled = false;
            // Example: Exp 30 of NextExp 50 fills 0.6 of the bar.
            _expBarImage.fillAmount = ((float)_levelManager.Exp / _levelManager.NextExp);
        }
    }
}
