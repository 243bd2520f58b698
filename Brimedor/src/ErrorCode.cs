/// <summary>
/// Kinds of error the asset bundle code reports along with its message.
/// </summary>
public enum ErrorCode
{
    NULL_ARGUMENT,
    INVALID_ARGUMENT,
}
