/*
 * Opens the shop menu through CMenuManager, first hiding the ad product object when isAdOff is
 * set. Nothing here shows that object again.
 */
using UnityEngine;

public class CIAPShopUICtrl : MonoBehaviour
{
    public static CIAPShopUICtrl instance;

    public CMenuOpener _shopMenu;
    public GameObject _adProductObj;

    void Awake()
    {
        instance = this;
    }

    public void OpenIapMenu()
    {
        if (CDXDServerConnector.instance.UserIAPData.isAdOff)
            HideAdProduct();
        CMenuManager.instance.OpenMenu(_shopMenu);
    }

    public void HideAdProduct()
    {
        _adProductObj.SetActive(false);
    }
}
