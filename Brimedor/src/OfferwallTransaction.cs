/// <summary>
/// Holds the gold amount and transaction id of one offerwall award, both as strings.
/// </summary>
public class OfferwallTransaction
{
    public string GoldAwarded;
    public string TransactionId;

    public OfferwallTransaction()
    {
    }

    public void SetOfferwallTransaction(string goldAwarded, string transactionId)
    {
        GoldAwarded = goldAwarded;
        TransactionId = transactionId;
    }
}
