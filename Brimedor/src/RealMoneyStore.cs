using System;
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.ShopRules;
using UnityEngine;
using UnityEngine.Purchasing;

public class GoogleReceiptPayload
{
    public string json;
    public string signature;
}

public class RealMoneyStore : Singleton<RealMoneyStore>
    , IStoreListener
{
    [UsedImplicitly]
    IEnumerator Start()
    {
        while (!Rules.IsLoaded)
        {
            yield return null;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        if (builder == null)
        {
            Log.ErrorNullRef("Purchasing", "builder", this);
            yield break;
        }

        var offerRules = Rules.Offers.Values.Where(rule => !string.IsNullOrEmpty(rule.ProductId)).ToList();

        foreach (OfferRule rule in offerRules)
        {
            if (rule == null)
            {
                continue;
            }

            string storeSpecificId = rule.ProductId;
            if (string.IsNullOrEmpty(storeSpecificId))
            {
                Log.ErrorNullRef("Purchasing", rule.Name + ".ProductId", this);
                continue;
            }

            builder.AddProduct(storeSpecificId, ProductType.Consumable);
        }

        try
        {
            UnityPurchasing.Initialize(this, builder);
        }
        catch (Exception buildException)
        {
            Log.Error("Purchasing", "UnityPurchasing.Initialize() failed with error: " + buildException, null);
        }

        yield return null;
    }

    IStoreController Controller { get; set; }
    IExtensionProvider Extensions { get; set; }

    public void InitiatePurchase(string purchaseId)
    {
        if (Controller == null)
        {
            Log.Error("Purchasing", "Could not initiate purchase due to store controller not initialized on platform " + LoginServer.DevicePlatform + ".", this);
            return;
        }

        Controller.InitiatePurchase(purchaseId);
    }

    public static event Action PurchaseComplete;
    public static event Action<PurchaseFailureReason> PurchaseFailed;

    #region IStoreListener Members

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        return;
    }

    //
    // Returns a PurchaseProcessingResult indicating whether or not the
    // receipt in eventArgs is valid. For valid receipts, the client should
    // unlock the content the described by the receipt.
    //
    // Invalid receipts should be checked with the platform issuer and/or
    // the server to determine whether content should be unlocked, and
    // appropriate error messages presented to the user (for example, an
    // insufficient funds message). If the error was caused by some transient
    // problem, PurchaseProcessingResult.Pending can be returned to indicate
    // the client should keep the purchase open, so it will be processed again on
    // the next game run.
    //
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs eventArgs)
    {
        Product eventProduct = eventArgs.purchasedProduct;
        if (eventProduct == null)
        {
            Log.ErrorNullRef("Purchasing", "eventArgs.purchasedProduct", this);
            return PurchaseProcessingResult.Pending;
        }

        string googleSignature = null;

        GoogleReceiptPayload payload = CreateGoogleReceiptPayload(eventProduct);
        googleSignature = payload.signature;

        var gReceipt = new GooglePurchaseRequest { Receipt = payload.json, Signature = payload.signature };

        Action<PlayerResponse> onReceived = res =>
        {
            OnVerified(eventArgs.purchasedProduct, googleSignature);
        };

        LoginServer.Execute("VerifyReceipt/" + LoginServer.StorePlatform, gReceipt, onReceived);

        return PurchaseProcessingResult.Pending;
    }

    static GoogleReceiptPayload CreateGoogleReceiptPayload(Product product)
    {
        var receipt = ExtractUnityReceipt(product);
        string payloadJson = receipt.Payload;
        return RestTools.JsonToObject<GoogleReceiptPayload>(payloadJson);
    }

    static UnityReceipt ExtractUnityReceipt(Product product)
    {
        string receiptJson = product.receipt;
        var receipt = RestTools.JsonToObject<UnityReceipt>(receiptJson);
        return receipt;
    }

    void OnVerified(Product product, string googleSignature)
    {
        Controller.ConfirmPendingPurchase(product);

        string receipt = GetReceipt(product);

        AnalyticsService.LogTransaction(product.definition.storeSpecificId, product.metadata.localizedPrice, product.metadata.isoCurrencyCode, receipt, googleSignature);

        if (PurchaseComplete != null)
            PurchaseComplete();

    }

    static string GetReceipt(Product product)
    {
        GoogleReceiptPayload payload = CreateGoogleReceiptPayload(product);
        return payload.json;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        if (PurchaseFailed != null)
            PurchaseFailed(reason);
    }

    //
    // Called when the store has been initialized.
    //
    // Initialization occurs when some outside code constructs and passes a
    // valid ConfigurationBuilder object to
    // UnityPurchasing.Initialize(), which forwards it to
    // StoreFactory.CreateStore() to construct a concrete IAppStore, passes
    // it to this, a client's implementation of IStoreListener, and then
    // provides it with the store's extended IExtensionProvider of platform
    // specific extensions. A client can then key off those platform
    // extensions to enable and disable appropriate client features.
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Controller = controller;
        Extensions = extensions;

        if (Controller == null)
        {
            Log.Error("Purchasing", "Controller null on initialization on platform " + LoginServer.DevicePlatform + ".", this);
        }
    }

    #endregion

    //
    // Gets the price of the product as a localized string including the currency code.
    //
    public string Cost(string productId)
    {
        if ((Controller == null) || string.IsNullOrEmpty(productId))
        {
            return string.Empty;
        }

        Product product = Controller.products.all.FindFirstOrDefault(entry => entry.definition.id == productId);
        if (product == null)
        {
            return string.Empty;
        }

        return product.metadata.localizedPriceString;
    }
}

public class UnityReceipt
{
    public string Payload;
}
