/*
 * Looks up the product rows set by SetServerProducts by ID and starts the store purchase. A
 * successful purchase shows the waiting screen and sends its receipt to the server, with
 * BillingStandIn.Confirm passed along. A failed one logs the reason and shows the buy-fail popup.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class CIAPServerProduct
{
    public int ID;
    public string GCODE_FREE;
    public string ICODE;
    public string ICODE_FREE;
    public string AD;
    public int HEART;
    public int HOT;
    public int SALE;
    public int HEART_BONUS;
}

public class CIAPShop : MonoBehaviour
{
    public CIAPServerProduct[] _serverProducts = new CIAPServerProduct[0];

    public void SetServerProducts(CIAPServerProduct[] products)
    {
        _serverProducts = products;
    }

    // Called by a shop product button with the server product ID.
    public void BuyProduct(int serverId)
    {
        // An unknown ID, or an empty list, shows the buy-fail popup without starting a purchase.
        CIAPServerProduct product = System.Array.Find(_serverProducts, p => p.ID == serverId);
        if (product == null)
        {
            CSystemAlertManager.instance.OpenPopupById("IAP_BuyFail");
            return;
        }
        // For example, a row with GCODE_FREE empty and ICODE set buys the ICODE product.
        string productId = string.IsNullOrEmpty(product.GCODE_FREE) ? product.ICODE : product.GCODE_FREE;
        BillingStandIn.Purchase(productId, p =>
        {
            CSystemWaitingBGCtrl.instance.ShowWaitingBG();
            CDXDServerConnector.instance.IApValidateReceipt(serverId, p.receipt, string.Empty, p, BillingStandIn.Confirm);
        }, (p, reason) =>
        {
            Debug.Log("Purchase failed: " + p.id + " " + reason);
            CSystemAlertManager.instance.OpenPopupById("IAP_BuyFail");
        });
    }
}
