/*
 * Keeps a stack of open menus and, beside it, a stack of the UI objects that were selected when
 * menus opened, so that closing a menu can restore focus. Opening the first menu shows a shared
 * background and pauses through TimeManager. Closing the last one hides the background and
 * unpauses. Awake stores the latest instance in a static field, which other components use to open
 * and close menus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using PlatformerPro;

public class CMenuManager : MonoBehaviour
{
    public static CMenuManager instance;
    public GameObject _menuBackGround;
    protected Stack<CMenuOpener> _menuStack = new Stack<CMenuOpener>();
    protected Stack<GameObject> _selectableStack = new Stack<GameObject>();

    public bool HasOpenedMenu { get { return _menuStack.Count > 0; } }

    void Awake()
    {
        instance = this;
    }

    public bool IsOpenedMenu(CMenuOpener menu)
    {
        if (_menuStack.Count > 0 &&
             _menuStack.Contains(menu))
        {
            return true;
        }
        return false;
    }

    public void OpenMenu(CMenuOpener menu)
    {
        IsOpenedMenu(menu);

        // A menu that is already shown is not pushed twice: a warning is logged and nothing
        // changes.
        if (menu.IsOpened)
        {
            Debug.LogWarning("menu is opened - " + menu.MenuObjName);
            return;
        }

        if (_menuStack.Count <= 0)
        {
            _menuBackGround.SetActive(true);
            TimeManager.Instance.Pause(false, false);
        }

        // A selection is pushed only if one exists, so the two stacks can differ in depth. Closing
        // pops a selection whenever any remain.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            _selectableStack.Push(EventSystem.current.currentSelectedGameObject);
        }

        menu.Show();
        _menuStack.Push(menu);
    }

    public void CloseMenu()
    {
        if (_menuStack.Count <= 0)
        {
            return;
        }

        // The menu is popped before the parent check below, so a recursive close takes the menu
        // underneath it.
        CMenuOpener menu = _menuStack.Pop();
        menu.Hide();
        if (_selectableStack.Count > 0)
        {

            GameObject obj = _selectableStack.Pop();
            EventSystem.current.SetSelectedGameObject(obj);
        }

        // A menu flagged isCloseParent also closes the menu beneath it, so a chain of flagged
        // menus unwinds in one call.
        if (menu.isCloseParent)
        {
            CloseMenu();
        }

        if (_menuStack.Count <= 0)
        {
            _menuBackGround.SetActive(false);
            TimeManager.Instance.UnPause(false);
        }

    }

    public GameObject TopMenu
    {
        get
        {
            // Gives the game object of the topmost menu, or null when no menu is open.
            if (_menuStack.Count > 0)
            {
                return _menuStack.Peek()._menuObj;
            }
            else
            {
                return null;
            }
        }
    }
}
