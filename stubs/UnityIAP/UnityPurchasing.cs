// Stand-in for Unity IAP (UnityEngine.Purchasing): the store itself; purchases answer unpaid unless a test sets StoreStandIn.PayForTests.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    // Test hooks of the store stand-in. Only a test's own code sets PayForTests; nothing in a run does.
    public static class StoreStandIn
    {
        // false: every purchase is answered as not paid (OnPurchaseFailed). true: paid (ProcessPurchase).
        public static bool PayForTests = false;
        // Product ids of every InitiatePurchase, in order.
        public static readonly List<string> Purchases = new List<string>();
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = new Product[builder.products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                // Plain price tiers by catalogue order: $0.99, $1.99, $2.99, ...
                string price = "$" + (i + 0.99m).ToString("0.00", CultureInfo.InvariantCulture);
                products[i] = new Product(builder.products[i], new ProductMetadata(price));
            }

            StandInStore storeController = new StandInStore(listener, new ProductCollection(products));
            listener.OnInitialized(storeController, storeController);
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            StoreStandIn.Purchases.Add(product.definition.id);

            if (!StoreStandIn.PayForTests)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        // Nothing was bought earlier on this device, so there is nothing to deliver again.
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }
    }
}
