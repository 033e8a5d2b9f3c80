/*
 * On each enable shows the localized name found under "Area/" plus the current area's scene type.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class CMapNameCtrl : MonoBehaviour {

    public Text mapName;

    void OnEnable() {
        mapName.text = ScriptLocalization.Get("Area/" + CAreaInfo.instance.sceneType);
    }
}
