using UnityEngine;

/// <summary>
/// Marks a string field as the name of an asset under AssetPath with the given extension.
/// </summary>
public class AssetNameFieldAttribute : PropertyAttribute
{
    public string AssetPath { get; set; }

    public bool IncludeSubfolders { get; set; }

    public bool StripExtension { get; set; }

    public string Extension { get; set; }

    public AssetNameFieldAttribute(string assetPath, bool includeSubfolders, bool stripExtension, string extension)
    {
        AssetPath = assetPath;
        IncludeSubfolders = includeSubfolders;
        StripExtension = stripExtension;
        Extension = extension;
    }
}
