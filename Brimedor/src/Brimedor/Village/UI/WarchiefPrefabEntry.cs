namespace Brimedor.Village.UI
{
    /// <summary>
    /// Marks an entry that a WarchiefSelectPanel instantiates, one per choice.
    /// </summary>
    public interface WarchiefPrefabEntry
    {
    }
}
