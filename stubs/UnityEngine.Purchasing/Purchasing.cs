// Stand-in for Unity IAP: Product and a billing stand-in that answers unpaid. Only a test may set Paid; nothing else in the project sets it.
using System;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public string receipt;
        public string transactionID;
        public string id { get { return definition.id; } }

        public Product(string id, string receipt, string transactionID)
        {
            definition = new ProductDefinition { id = id };
            this.receipt = receipt;
            this.transactionID = transactionID;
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
                onFailed(new Product(productId, null, null), PurchaseFailureReason.PaymentDeclined);
                return;
            }
            string tid = Guid.NewGuid().ToString("N");
            onPaid(new Product(productId, "{\"Store\":\"StandIn\",\"TransactionID\":\"" + tid + "\",\"Payload\":\"" + productId + "\"}", tid));
        }

        public static void Confirm(Product p) { ConfirmedCount++; }
    }
}
