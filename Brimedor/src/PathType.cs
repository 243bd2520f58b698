/// <summary>
/// How a stored asset's path is read: a file path or an asset path on this machine, or a local
/// or remote bundle location.
/// </summary>
public enum PathType
{
    Filepath,
    Assetpath,
    AbsoluteLocal,
    AbsoluteRemote,
    RelativeRemote,
}
