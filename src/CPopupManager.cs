/*
 * Tracks open popups on a stack and shows a shared background while any popup is open. Awake
 * publishes the instance in a static field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class CPopupManager : MonoBehaviour
{
    public static CPopupManager instance;
    public GameObject _popupBackGround;
    protected Stack<IPopup> _popupStack = new Stack<IPopup>();

    public bool HasOpenedPopup { get { return _popupStack.Count > 0; } }

    void Awake()
    {
        instance = this;
    }
    
    public void AddPopup(IPopup iPopup)
    {
        if (_popupStack.Count <= 0)
        {
            _popupBackGround.SetActive(true);
        }

        _popupStack.Push(iPopup);
    }

    //for reset stack when transit to others scene
    //when popup is opened and transited others scene. we should pop(remove) stack
    public void DeletePopup()
    {
        if (_popupStack.Count <= 0)
        {
            return;
        }

        // Removes the top entry without closing its popup. The background hides once the stack is
        // empty.
        _popupStack.Pop();

        if (_popupStack.Count <= 0)
        {
            _popupBackGround.SetActive(false);
        }
    }

    public void ClosePopup()
    {
        if (_popupStack.Count <= 0)
        {
            return;
        }

        // Only the topmost popup is asked to close, and only if it allows it. It stays on the
        // stack until DeletePopup is called.
        if (_popupStack.Peek().IsCloseable())
        {
            _popupStack.Peek().CloseByEscKey();
        }
    }
}
