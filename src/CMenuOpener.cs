/*
 * Wires its Button to OnClick, which asks CMenuManager to open this opener unless interactable is
 * off. Show and Hide toggle the menu object, and IsOpened reads that object's own active flag.
 */
using UnityEngine;
using UnityEngine.UI;

// The button that opens its menu through CMenuManager.
public class CMenuOpener : MonoBehaviour
{
    public GameObject _menuObj;
    public bool isCloseParent;
    public Button _button;

    bool _interactable = true;

    void Reset()
    {
        // Scene.Add calls Reset, so a Button already on the object is picked up when the scene is
        // built in code.
        _button = GetComponent<Button>();
    }

    void Start()
    {
        if (_button != null)
            _button.onClick.AddListener(OnClick);
    }

    public string MenuObjName { get { return _menuObj.name; } }

    public bool IsOpened { get { return _menuObj.activeSelf; } }

    public bool interactable
    {
        get { return _interactable; }
        set
        {
            // Mirrored into the Button so that it looks disabled. OnClick also checks the flag,
            // which covers calls made from code.
            _interactable = value;
            if (_button != null)
                _button.interactable = value;
        }
    }

    public void OnClick()
    {
        if (_interactable)
            CMenuManager.instance.OpenMenu(this);
    }

    public void Show()
    {
        _menuObj.SetActive(true);
    }

    public void Hide()
    {
        _menuObj.SetActive(false);
    }
}
