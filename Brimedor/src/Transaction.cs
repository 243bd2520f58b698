/// <summary>
/// Holds one store transaction: an item name fixed at construction, plus settable shop, product and
/// identifier strings. ToString shows the item and product.
/// </summary>
public class Transaction
{
    public Transaction(string shopItemName)
    {
        ShopItemName = shopItemName;
    }

    public string ShopName { get; set; }
    public string ShopItemName { get; private set; }
    public string ProductIdentifier { get; set; }
    public string Identifier { get; set; }

    public override string ToString()
    {
        return "{ShopItemName=" + ShopItemName + " ProductId=" + ProductIdentifier + "}";
    }
}
