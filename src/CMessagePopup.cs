/*
 * A single message panel: ShowPopup sets the text and one close callback, and Close hides the
 * panel and runs that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CMessagePopup : MonoBehaviour
{
    public static CMessagePopup instance;

    public GameObject _panel;
    public Text _message;
    public Button _closeButton;

    Action _onClose;

    void Awake()
    {
        instance = this;
        _panel.SetActive(false);
    }

    void Start()
    {
        if (_closeButton != null)
            _closeButton.onClick.AddListener(Close);
    }

    // onClose runs when the player closes the message.
    public void ShowPopup(string text, Action onClose)
    {
        _message.text = text;
        // A second ShowPopup before Close replaces the first callback, which then never runs.
        _onClose = onClose;
        _panel.SetActive(true);
    }

    public void Close()
    {
        Action onClose = _onClose;
        // Cleared before it runs, so a callback that opens a new popup keeps that popup's
        // callback.
        _onClose = null;
        _panel.SetActive(false);
        if (onClose != null)
            onClose();
    }
}
