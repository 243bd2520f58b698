namespace Brimedor.Storage
{
    /// <summary>
    /// Where a serializer keeps data stored by name: in PlayerPrefs or under Resources.
    /// </summary>
    public enum StorageLocation
    {
        PlayerPref,
        Resource,
    }
}
