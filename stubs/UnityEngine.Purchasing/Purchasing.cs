// Stand-in for Unity IAP: Product and a billing stand-in that answers unpaid. Only a test may set Paid; nothing else in the project sets it.
using System;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public string receipt;
        public string id { get { return definition.id; } }

        public Product(string id, string receipt)
        {
            definition = new ProductDefinition { id = id };
            this.receipt = receipt;
        }
    }

    public static class BillingStandIn
    {
        public static bool Paid;
        public static int ConfirmedCount;

        public static void Purchase(string productId, Action<Product> onPaid, Action<Product, PurchaseFailureReason> onFailed)
        {
            if (!Paid)
            {
                Debug.Log("Purchase declined: " + productId);
                onFailed(new Product(productId, null), PurchaseFailureReason.PaymentDeclined);
                return;
            }
            string tid = Guid.NewGuid().ToString("N");
            onPaid(new Product(productId, "{\"Store\":\"StandIn\",\"TransactionID\":\"" + tid + "\",\"Payload\":\"" + productId + "\"}"));
        }

        public static void Confirm(Product p) { ConfirmedCount++; }
    }
}
