/// <summary>
/// Describes a unit an ability brings onto the field.
/// </summary>
public class UnitDesc : EntityDesc
{
}
