/*
 * Keeps a static handle to the most recently awakened instance, so other code can enable or
 * disable the map, status and pause buttons together through SetInteractable.
 */
using UnityEngine;

public class CMainButtonCtrl : MonoBehaviour {
    public CMenuOpener _mapButton;
    public CMenuOpener _statusButton;
    public CMenuOpener _pauseButton;

    public static CMainButtonCtrl instance;

    void Awake() {
        instance = this;
    }

    public void SetInteractable(bool active) {
        _mapButton.interactable = active;
        _statusButton.interactable = active;
        _pauseButton.interactable = active;
    }
}
