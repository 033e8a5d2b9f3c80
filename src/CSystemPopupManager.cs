/*
 * Shows a yes/no popup built from localized terms by id and tracked by CPopupManager while open.
 * It keeps the yes task and whether the back key may close it, and Close clears the task, so a
 * task runs at most once for each opening.
 */
using UnityEngine;
using UnityEngine.UI;

// Yes/no popup, texts by id as CSystemAlertManager's; yes closes it and runs the task, no closes it.
public class CSystemPopupManager : MonoBehaviour, IPopup
{
    public delegate void YesButtonTask();

    public static CSystemPopupManager instance;

    public GameObject _panel;
    public Text _title;
    public Text _message;
    public Button _yesButton;
    public Button _noButton;

    YesButtonTask _task;
    bool _closeable;

    void Awake()
    {
        instance = this;
        _panel.SetActive(false);
    }

    void Start()
    {
        if (_yesButton != null)
            _yesButton.onClick.AddListener(OnYes);
        if (_noButton != null)
            _noButton.onClick.AddListener(Close);
    }

    // closeable: whether the back key may close it.
    public void OpenPopupById(YesButtonTask task, string id, bool closeable)
    {
        _task = task;
        _closeable = closeable;
        _title.text = CSystemAlertManager.Term("Popup/" + id + "_Title");
        _message.text = CSystemAlertManager.Term("Popup/" + id);
        if (_panel.activeSelf)
            return;
        _panel.SetActive(true);
        CPopupManager.instance.AddPopup(this);
    }

    public void OnYes()
    {
        // The task is copied before Close because Close sets _task to null. It also runs after the
        // popup has been removed, so the task can reopen this popup with new texts.
        YesButtonTask task = _task;
        Close();
        if (task != null)
            task();
    }

    public void Close()
    {
        if (!_panel.activeSelf)
            return;
        _task = null;
        _panel.SetActive(false);
        CPopupManager.instance.DeletePopup();
    }

    public bool IsCloseable()
    {
        return _closeable;
    }

    public void CloseByEscKey()
    {
        Close();
    }
}
