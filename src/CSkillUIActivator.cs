/*
 * Reveals HUD controls as the character gains items: the fire button with an arrow or bomb counter
 * for weapons, a dash button, and the MP display once a ring is active. Start finds the item
 * manager on the loaded character if none is assigned, then runs Init. Init hides all controls,
 * waits for the items to load, subscribes to collection events, shows controls for items already
 * owned and checks the ring group. After Init, controls are only ever turned on, never off.
 */
using UnityEngine;
using System.Collections;
using PlatformerPro;
using System;

public class CSkillUIActivator : MonoBehaviour
{
    public ItemManager _itemManager;
    public GameObject _fireUI;
    public GameObject _dashUI;
    public GameObject _mpUI;
    public GameObject _arrowCountUI;
    public GameObject _bombCountUI;
    public ActivationGroup _ringActivationGroup;
    /// <summary>
    /// These ids are checked after load. ShowUI ignores any other id, so collecting some other item
    /// changes nothing.
    /// </summary>
    protected string[] _itemIdsForUI = new string[] { "CrossBow", "MagicBow", "Boom", "Cannon", "SkillDash" };

    // Use this for initialization
    void Start()
    {
        if (_itemManager == null)
        {
            _itemManager = CharacterLoader.GetCharacterLoader().character.GetComponent<ItemManager>();
        }

        StartCoroutine(Init());
    }

    protected void ShowUI(string itemId)
    {
        switch (itemId)
        {
            case "CrossBow":
                _fireUI.SetActive(true);
                _arrowCountUI.SetActive(true);
                break;
            case "MagicBow":
                _fireUI.SetActive(true);
                _arrowCountUI.SetActive(true);
                break;
            case "Boom":
                _fireUI.SetActive(true);
                _bombCountUI.SetActive(true);
                break;
            case "Cannon":
                _fireUI.SetActive(true);
                _bombCountUI.SetActive(true);
                break;
            case "SkillDash":
                _dashUI.SetActive(true);
                break;
            default:
                break;
        }
    }

    IEnumerator Init()
    {
        _fireUI.SetActive(false);
        _dashUI.SetActive(false);
        _mpUI.SetActive(false);
        _arrowCountUI.SetActive(false);
        _bombCountUI.SetActive(false);

        // Polls once per frame until the manager reports loaded, so that the scan below sees the
        // owned items.
        while (_itemManager.loaded == false)
        {
            yield return null;
        }

        _itemManager.ItemCollected += OnItemCollected;


        for (int i = 0; i < _itemIdsForUI.Length; i++)
        {
            if (_itemManager.HasItem(_itemIdsForUI[i]))
            {
                ShowUI(_itemIdsForUI[i]);
            }
        }

        // Any activation in the ring group shows the MP display, whichever item was activated.
        _ringActivationGroup.Activated += OnRingActivated;

        if (!string.IsNullOrEmpty(_ringActivationGroup.FirstActiveItem()))
        {
            _mpUI.SetActive(true);
        }
    }

    void OnDestroy()
    {
        // Removes the collection handler, so the manager stops calling into this destroyed
        // component.
        _itemManager.ItemCollected -= OnItemCollected;
    }

    private void OnItemCollected(object o, ItemEventArgs e)
    {
        ShowUI(e.Type);
    }

    private void OnRingActivated(object o, ActivationEventArgs e)
    {
        _mpUI.SetActive(true);
    }
}
