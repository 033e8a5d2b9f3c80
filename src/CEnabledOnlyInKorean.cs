/*
 * Shows this object only when the I2 Localization current language name is exactly "Korean"; this
 * is checked once in Awake, and the object is hidden otherwise.
 */
using UnityEngine;

public class CEnabledOnlyInKorean : MonoBehaviour {
    const string LANG_KO = "Korean";

    void Awake() {
        if (I2.Loc.LocalizationManager.CurrentLanguage != LANG_KO) {
            gameObject.SetActive(false);
        }
        else {
            gameObject.SetActive(true);
        }
    }
}
