namespace Brimedor.Storage
{
    /// <summary>
    /// A storage facade of DataSerializationManager: writes and reads objects by path or by name.
    /// </summary>
    public interface IDataSerializer
    {
        object Seralize(object obj, PathType pathType, string destPath);
        object Seralize(object obj, string name, string group, StorageLocation destination);
        TData Deserialise<TData>(PathType pathType, string sourcePath);
        TData Deserialise<TData>(string name, string group, StorageLocation source);
    }
}
