/*
 * Shows and hides a waiting background on request. Awake keeps the first instance as the static
 * one and starts the background hidden.
 */
using UnityEngine;

public class CSystemWaitingBGCtrl : MonoBehaviour
{
    #region singleton

    public static CSystemWaitingBGCtrl instance;

    #endregion

    #region field

    public GameObject _waitingBGOBJ;

    #endregion

    void Awake()
    {
        // A later copy does not replace the first instance, but it still hides its own background.
        if (instance == null)
        {
            instance = this;
        }

        HideWaitingBG();
    }

    #region methods

    public void ShowWaitingBG()
    {
        _waitingBGOBJ.SetActive(true);
    }

    public void HideWaitingBG()
    {
        _waitingBGOBJ.SetActive(false);
    }

    #endregion

}
