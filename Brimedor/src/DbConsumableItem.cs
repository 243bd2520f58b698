/// <summary>
/// Server record of one consumable; Amount is gathered minus spent, cast to int.
/// </summary>
public class DbConsumableItem
{
	public int _id;

	public long Spent;

	public long Gathered;

	public int Amount => (int)(Gathered - Spent);

	public override string ToString()
	{
		return _id + "=" + Amount;
	}
}
