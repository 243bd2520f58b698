/// <summary>
/// The formats DataSerializationManager has a serializer for.
/// </summary>
public enum StorageFormat
{
    Proto,
    Json,
}
