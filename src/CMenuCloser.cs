/*
 * Adds a listener to the button on this object so that each click asks the shared CMenuManager to
 * close the topmost open menu.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CMenuCloser : MonoBehaviour
{
    public Button _menuCloseButton;

    /// <summary>
    /// When the component is reset in the editor, the button is filled in from this object, which
    /// RequireComponent guarantees has one.
    /// </summary>
    private void Reset()
    {
        _menuCloseButton = GetComponent<Button>();
    }

    void Start()
    {
        if (_menuCloseButton != null)
        {
            _menuCloseButton.onClick.AddListener(OnClickCloseMenu);
        }
    }

    public virtual void OnClickCloseMenu()
    {
        CMenuManager.instance.CloseMenu();
    }
}
