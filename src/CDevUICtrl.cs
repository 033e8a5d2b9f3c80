/*
 * Hides the assigned developer UI object when the scene starts, so it begins switched off.
 */
using UnityEngine;

public class CDevUICtrl : MonoBehaviour {
    public GameObject _devUI;

    void Start() {
        _devUI.SetActive(false);
    }
}
