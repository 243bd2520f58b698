/*
 * Singleton that starts a coroutine waiting for the ad service and the real-money store to exist,
 * and holds handlers that send purchase records to the server. A successful purchase becomes a
 * LogPurchase request queued under "LogPurchase", with the current stage name and client version
 * attached and PurchaseLogged as its callback.
 */
using System.Collections;

using UnityEngine;

public class ShopServer : ServiceSingleton<ShopServer>
{
    protected override void InitializeService() {
        base.StartCoroutine(this.StartUp());
    }

    public IEnumerator StartUp()
    {
        // Checks for AdService and yields WaitForSeconds(0.2f) between checks, then checks for
        // RealMoneyStore every frame; the coroutine ends once both exist.
        while (!AdService.HasInstance()) {
            yield return WaitForSeconds(0.2f);
        }

        while (!RealMoneyStore.HasInstance())
        {
            yield return null;
        }

    
    }

    void InstanceOnProductPurchaseSuccessful(Transaction transaction)
    {
        // A null transaction is logged as an error and nothing is queued.
        if (transaction == null)
        {
            Log.ErrorNullRef("GameServer", "transaction", this);
            return;
        }

        LogPurchase logPurchase = new LogPurchase
        {
            ShopItemName = transaction.ShopItemName,
            ShopName = transaction.ShopName,
            TransactionId = transaction.Identifier,
            ProductId = transaction.ProductIdentifier,
            CurrentLevelName = GameProgress.CurrentStageName,
            ClientVersion = Brimedor.ClientVersion.CurrentString
        };

        ServerRequestQueue.Add<object>("LogPurchase", logPurchase, PurchaseLogged);
    }

    void InstanceOnOfferwallSuccessful(OfferwallTransaction offerwallTransaction)
    {
        // A missing GoldAwarded is logged as an error; otherwise the method does nothing further.
        if (offerwallTransaction.GoldAwarded == null)
        {
            Log.ErrorNullRef("GameServer", "transaction", this);
            return;
        }
    }

    void PurchaseLogged(string err, object obj)
    {
    }

    void OfferwallLogged()
    {
    }


    public class LogPurchase : ServerRequest
    {
        public string ShopItemName;
        public string ProductId;
        public string TransactionId;
        public string ShopName;
        public string CurrentLevelName;
        public string ClientVersion;
    }

    /// <summary>
    /// Unlike LogPurchase, this type does not derive from ServerRequest.
    /// </summary>
    public class LogOfferwall
    {
        public string OfferId;
        public string PlayerId;
        public string GoldAwarded;
        public string ShopName;
        public string CurrentLevelName;
        public string ClientVersion;
    }
}
