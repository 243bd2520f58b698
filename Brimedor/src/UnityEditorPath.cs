/*
 * Splits a Unity asset path into folders, file name and extension and rebuilds the matching
 * absolute file path; two static helpers convert between asset paths and absolute paths under
 * Application.dataPath.
 */
using System.Text;
using UnityEngine;

public class UnityEditorPath
{
    public string AssetPath { get; private set; }

    public string FilePath { get; private set; }
    public string Folders { get; private set; }
    public string Filename { get; private set; }
    public string Extension { get; private set; }

    public string ApplicationPath { get; private set; }

    public UnityEditorPath( string assetPath )
    {
        // Splitting on both '/' and '.' makes the last two parts the name and extension and
        // everything before them folders. E.g. Assets/Data/Items.asset gives Folders Assets/Data/,
        // Filename Items and Extension asset. Any other dot adds a folder part, and a path with
        // neither separator gives a single part, so indexing at Length-2 throws.
        var pathParts = assetPath.Split( new char[] { '/', '.' } );
        AssetPath = assetPath;
        Folders = GetFolderPath( pathParts );
        Filename = pathParts[pathParts.Length-2];
        Extension = pathParts[pathParts.Length - 1];

        // Cuts the data path at /Assets, e.g. /proj/Assets becomes /proj, so FilePath is
        // /proj/Assets/Data/Items.asset.
        ApplicationPath = Application.dataPath.Substring( 0, Application.dataPath.LastIndexOf( "/Assets" ) );
        var sb = new StringBuilder();
        sb.Append( ApplicationPath );
        sb.Append( "/" );
        sb.Append( Folders );
        sb.Append( Filename );
        sb.Append( "." );
        sb.Append( Extension );
        FilePath = sb.ToString();
    }

    /// <summary>
    /// Joins every part except the last two, each followed by '/'.
    /// </summary>
    private string GetFolderPath( string[] pathParts )
    {
        var sb = new StringBuilder( string.Empty );
        var count = pathParts.Length - 2;
        for ( int i = 0; i < count; i++ )
        {
            sb.Append( pathParts[i] );
            sb.Append( "/" );
        }

        return sb.ToString();
    }

    public static string FileToAssetPath( string filePath )
    {
        // Paths already starting with Assets are returned unchanged; otherwise the data path is
        // cut out, e.g. /proj/Assets/Data/x.json becomes Assets/Data/x.json.
        if ( filePath.StartsWith( "Assets" ) )
        {
            return filePath;
        }
        else
        {
            return "Assets" + filePath.Replace( Application.dataPath, string.Empty );
        }
    }

    public static string AssetToFilePath( string assetPath )
    {
        // Non-asset paths are logged and returned unchanged. Otherwise everything from the first
        // '/' is appended to the data path, e.g. Assets/Data/x.json becomes
        // /proj/Assets/Data/x.json.
        if ( !assetPath.StartsWith( "Assets/" ) )
        {
            Log.Error( "Utils", "Path is not an asset path. It does not start with 'Assets/'" );
            return assetPath;
        }
        else
        {
            return Application.dataPath + assetPath.Substring( assetPath.IndexOf( "/" ) );
        }
    }
}
