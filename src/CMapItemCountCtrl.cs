/*
 * On each enable shows the remaining box count from the item box loader, leaving the text
 * unchanged when no loader instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

using PlatformerPro;

public class CMapItemCountCtrl : MonoBehaviour {

    public Text itemCountValue;

    void OnEnable() {
        if (CItemBoxLoader.instance) {
            itemCountValue.text = string.Empty + CItemBoxLoader.instance.RemainBoxCount;
        }
    }
}
