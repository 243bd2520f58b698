/// <summary>
/// Holds a stage's id, supply and ticket costs, and power level.
/// </summary>
public class DbCurrentStage
{
    public DbCurrentStage()
    {
    }

    public string _id { get; set; }
    public int SupplyCost { get; set; }
    public int TicketCost { get; set; }
    public int PowerLevel { get; set; }
}
