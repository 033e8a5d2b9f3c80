/*
 * Shows a single-button alert whose title and message come from localized terms for an id, and
 * registers it with CPopupManager while it is open. Opening and closing are both guarded by the
 * panel's active state, so repeated opens add the popup only once and repeated closes remove it
 * only once.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// One-button alert. Texts by id: title term "Popup/<id>_Title", message term "Popup/<id>".
public class CSystemAlertManager : MonoBehaviour, IPopup
{
    public static CSystemAlertManager instance;

    public GameObject _panel;
    public Text _title;
    public Text _message;
    public Button _okButton;

    void Awake()
    {
        instance = this;
        _panel.SetActive(false);
    }

    void Start()
    {
        if (_okButton != null)
            _okButton.onClick.AddListener(Close);
    }

    public static string Term(string term)
    {
        return ScriptLocalization.Get(term) ?? term;
    }

    public void OpenPopupById(string id)
    {
        OpenPopup(Term("Popup/" + id + "_Title"), Term("Popup/" + id));
    }

    public void OpenCloudLoginAlert()
    {
        OpenPopupById("CloudLogin");
    }

    public void OpenPopup(string title, string message)
    {
        _title.text = title ?? string.Empty;
        _message.text = message;
        // The texts are replaced even when the panel is already open, so a second call shows the
        // new alert without a second AddPopup.
        if (_panel.activeSelf)
            return;
        _panel.SetActive(true);
        CPopupManager.instance.AddPopup(this);
    }

    public void Close()
    {
        if (!_panel.activeSelf)
            return;
        _panel.SetActive(false);
        CPopupManager.instance.DeletePopup();
    }

    public bool IsCloseable()
    {
        return true;
    }

    public void CloseByEscKey()
    {
        Close();
    }
}
