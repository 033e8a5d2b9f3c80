/*
 * At Start, shows the shop button when the user's IAP data has isAdOff set; otherwise the button
 * keeps its scene state.
 */
using UnityEngine;

public class CIAPMainUICtrl : MonoBehaviour
{
    public static CIAPMainUICtrl instance;

    public GameObject _shopButtonObj;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (CDXDServerConnector.instance.UserIAPData.isAdOff)
            ShowShopButton(true);
    }

    public void ShowShopButton(bool show)
    {
        _shopButtonObj.SetActive(show);
    }
}
