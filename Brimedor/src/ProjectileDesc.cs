/// <summary>
/// Describes a projectile; spawn rules name it and ProjectileRegistry finds it by Name.
/// </summary>
public class ProjectileDesc : EntityDesc
{
}
