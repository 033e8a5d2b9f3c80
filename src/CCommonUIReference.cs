/*
 * Holds the on-screen controller UI object so that other code can reach it through Instance to
 * hide or show it.
 */
using UnityEngine;

public class CCommonUIReference : MonoBehaviour
{
    public static CCommonUIReference Instance;

    public GameObject _controllerUI;

    void Awake()
    {
        Instance = this;
    }

    public void HideControllerUI()
    {
        _controllerUI.SetActive(false);
    }

    public void ShowControllerUI()
    {
        _controllerUI.SetActive(true);
    }
}
