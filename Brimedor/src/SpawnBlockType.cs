/// <summary>
/// Kind of spawn block in a power curve: a stretch of normal spawns or a wave.
/// </summary>
public enum SpawnBlockType
{
    Normal,
    Wave
}
