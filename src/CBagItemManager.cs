/*
 * Both Activated and Deactivated go to one handler, which raises the parameterless EquipChanged.
 * Once the group reports loaded, the event is raised once more, so listeners also get the loaded
 * state.
 */
using System;
using System.Collections;
using UnityEngine;
using PlatformerPro;

// The equipped bag item (the active item of the bag's ActivationGroup); tells item-driven objects when it changes.
public class CBagItemManager : MonoBehaviour {
    public static CBagItemManager _instance;
    public ActivationGroup _bagGroup;

    public event Action EquipChanged;

    public string EquippedItemId { get { return _bagGroup.FirstActiveItem(); } }

    void Awake() {
        _instance = this;
    }

    void Start() {
        _bagGroup.Activated += HandleActivation;
        _bagGroup.Deactivated += HandleActivation;
        StartCoroutine(WaitLoaded());
    }

    IEnumerator WaitLoaded() {
        while (!_bagGroup.IsLoaded) yield return null;
        // Null arguments are fine here because the handler ignores them.
        HandleActivation(null, null);
    }

    void OnDestroy() {
        // Unity's null check also skips a group that has already been destroyed.
        if (_bagGroup == null) return;
        _bagGroup.Activated -= HandleActivation;
        _bagGroup.Deactivated -= HandleActivation;
    }

    void HandleActivation(object sender, ActivationEventArgs e) {
        if (EquipChanged != null) EquipChanged();
    }
}
