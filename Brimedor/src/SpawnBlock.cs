/// <summary>
/// One block's kind, duration, break and budgets; TotalBudget sums both budgets.
/// </summary>
public class SpawnBlock
{
	public SpawnBlockType Type;

	public float Duration;

	public float Break;

	public float NormalBudget;

	public float SpecialBudget;

	public float TotalBudget => NormalBudget + SpecialBudget;
}
