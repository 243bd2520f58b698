/*
 * Turns objects into JSON with Json.NET and reads JSON back into typed objects, addressing data
 * either by an explicit path or by a name and group pair. Writes either store the text in
 * PlayerPrefs under a key built from StoragePrefPrefix, group and name, or hand it with a path
 * under the project's Resources folder to SaveAsset. Reads go through TryGetAsset, which loads a
 * Unity TextAsset through Resources.Load or a file from disk, and only non-empty text is
 * deserialised. The settings and format given to the constructor are shared by every call.
 */
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Brimedor.Storage
{
    public class JsonDotNetDataSerializer : IDataSerializer
    {
        /// <summary>
        /// Absolute Resources folder under the project's data path; GetPath puts it in front only
        /// for Filepath paths.
        /// </summary>
        private string _resourceFolderFileDestination;
        private JsonSerializerSettings _settings;
        private StorageFormat _format;
        public string StoragePrefPrefix { get; private set; }

        private readonly Formatting _formatting = Formatting.Indented;
        /// <summary>
        /// Used as JsonTextWriter.Indentation, so in the path-based output each nesting level is
        /// indented by five characters instead of the library default.
        /// </summary>
        private const int MaxIndentationLevel = 5;

        public JsonDotNetDataSerializer( JsonSerializerSettings defaultSettings, StorageFormat format, string storagePrefPrefix )
        {
            _settings = defaultSettings;
            _format = format;

            // Application.dataPath is read once here, e.g. a data path of /proj/Assets gives
            // /proj/Assets/Resources/.
            _resourceFolderFileDestination = Application.dataPath + "/Resources/";
            StoragePrefPrefix = storagePrefPrefix;
        }

        /// <summary>
        /// Builds the text first. For the Json format only, it appends .json when the last path
        /// segment has no dot and passes text and path to SaveAsset. The result is the JSON string,
        /// or the boxed value false for any other format, so callers have to check the type they
        /// get back.
        /// </summary>
        public object Seralize( object obj, PathType pathType, string destPath )
        {
            // A null object or a serialisation error gives an empty string here, which SaveAsset
            // then refuses.
            var text = SerializeWithWriter( obj, _formatting, _settings );
            if ( _format == StorageFormat.Json )
            {
                // if contains no extension at file path then append the appropriate extension
                if ( !ContainsFileExtension( destPath ) )
                {
                    // For example, saves/slot1 becomes saves/slot1.json, while saves/slot1.dat is
                    // left as it is.
                    destPath += GetJsonDotNetExtension( _format );
                }
                SaveAsset( text, destPath );
            }
            else
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                return false;
            }
            return text;
        }

        /// <summary>
        /// Serialises with JsonConvert, which keeps the library's default indentation and lets
        /// exceptions reach the caller, unlike SerializeWithWriter. The JSON is returned for every
        /// destination, including an unsupported one that is only logged.
        /// </summary>
        public object Seralize( object obj, string name, string group, StorageLocation destination )
        {
            string json = JsonConvert.SerializeObject( obj, _formatting, _settings );

            switch ( destination )
            {
                case StorageLocation.PlayerPref:
                    // Key example: prefix Save, group Player and name Stats give
                    // Save.Player.Stats, the same key the name-based Deserialise reads.
                    PlayerPrefs.SetString( GetPrefKey( name, group ), json );
                    break;
                case StorageLocation.Resource:
                    // Resolves to <data path>/Resources/group/name.json, the Filepath form of
                    // GetPath.
                    SaveAsset( json, name, group );
                    break;
                default:
                    Log.Error( "Storage", "Serialisation destination is not supported: " + destination );
                    break;
            }

            return json;
        }

        /// <summary>
        /// Writes through an explicit JsonTextWriter so the indentation width can be set. A null
        /// object yields an empty string without calling Json.NET. Any exception is logged together
        /// with the object and also turns into an empty string.
        /// </summary>
        private string SerializeWithWriter( object obj, Formatting formatting, JsonSerializerSettings settings )
        {
            if ( obj == null )
                return string.Empty;

            try
            {
                var jsonSerializer = JsonSerializer.Create( settings );
                var sb = new StringBuilder( 512 );
                // The writer's format provider is fixed to the invariant culture rather than the
                // current one.
                var sw = new StringWriter( sb, System.Globalization.CultureInfo.InvariantCulture );
                using ( var jsonTextWriter = new JsonTextWriter( sw ) )
                {
                    jsonTextWriter.Formatting = formatting;
                    jsonTextWriter.Indentation = MaxIndentationLevel;

                    jsonSerializer.Serialize( jsonTextWriter, obj );
                }

                // Read after the using block, once disposing the JSON writer has flushed
                // everything into the StringBuilder.
                return sw.ToString();
            }
            catch ( Exception ex )
            {
                Log.Error( "Storage", ex + ": " + obj );
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads text through TryGetAsset and deserialises it with the shared settings. A failed
        /// load is logged but does not return early: the text is then empty and the method falls
        /// through to default(TData), as it does for any non-Json format.
        /// </summary>
        public TData Deserialise<TData>( PathType pathType, string sourcePath )
        {
            if ( _format != StorageFormat.Json )
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                return default( TData );
            }

            // get the file, nicely
            string text;
            if ( !TryGetAsset( pathType, sourcePath, out text ) )
            {
                Log.Error( "DATA", "Deserialisation failed: " + sourcePath );
            }

            if ( !String.IsNullOrEmpty( text ) )
            {
                // Json.NET exceptions on malformed text are not caught here.
                return JsonConvert.DeserializeObject<TData>( text, _settings );
            }

            return default( TData );
        }

        /// <summary>
        /// PlayerPref reads the key built by GetPrefKey. Resource loads the TextAsset at group/name
        /// through Resources.Load, which corresponds to the file the Resource branch of the
        /// name-based Seralize targets under the Resources folder. Empty or missing text, or an
        /// unsupported source, gives default(TData).
        /// </summary>
        public TData Deserialise<TData>( string name, string group, StorageLocation source )
        {
            if ( _format != StorageFormat.Json )
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                return default( TData );
            }

            string text = String.Empty;
            switch ( source )
            {
                case StorageLocation.PlayerPref:
                    // PlayerPrefs.GetString returns an empty string for a missing key, which leads
                    // to the default result below.
                    text = PlayerPrefs.GetString( GetPrefKey( name, group ) );
                    break;
                case StorageLocation.Resource:
                    string assetText;
                    if ( TryGetAsset( PathType.Assetpath, name, group, out assetText ) )
                    {
                        text = assetText;
                    }
                    break;
                default:
                    Log.Error( "Storage", "Derialisation from source is not supported: " + source );
                    break;
            }

            if ( !String.IsNullOrEmpty( text ) )
            {
                return JsonConvert.DeserializeObject<TData>( text, _settings );
            }

            return default( TData );
        }

        // try catch all all exceptions that may be thrown while reading a file
        private bool TryGetAsset( PathType pathType, string path, out string text )
        {
            // Starts empty, so every failure path leaves the text empty. Assetpath uses
            // Resources.Load, whose path is relative to a Resources folder and has no extension.
            // Filepath reads from disk after adding .json to a last segment without a dot, and
            // read errors are logged instead of thrown. Success means non-empty text, so an
            // existing but empty file counts as a failure.
            text = string.Empty;

            if ( pathType == PathType.Assetpath )
            {
                var textAsset = UnityEngine.Resources.Load( path, typeof( TextAsset ) ) as TextAsset;
                if ( textAsset != null )
                {
                    text = textAsset.text;
                }
                else
                {
                    Log.Error( "Storage", "Failed to load at path: " + path );
                }
            }
            else if ( pathType == PathType.Filepath )
            {
                try
                {
                    // if contains no extension at file path then append the appropriate extension
                    if ( !ContainsFileExtension( path ) )
                    {
                        path += GetJsonDotNetExtension( _format );
                    }

                    text = System.IO.File.ReadAllText( path );
                } 
                catch ( Exception e )
                {
                    Log.Error( "Storage", "Could not read file: " + e.Message );
                }
            }

            return !string.IsNullOrEmpty( text );
        }

        // try catch all all exceptions that may be thrown while reading a file
        private bool TryGetAsset( PathType pathType, string name, string group, out string text )
        {
            // Same loading rules as the path overload, with the path built by GetPath: group/name
            // for Assetpath, or <data path>/Resources/group/name.json for Filepath, which already
            // carries its extension.
            text = string.Empty;

            if ( pathType == PathType.Assetpath )
            {
                string path = GetPath( PathType.Assetpath, name, group );
                var textAsset = UnityEngine.Resources.Load( path, typeof( TextAsset ) ) as TextAsset;
                if ( textAsset != null )
                {
                    text = textAsset.text;
                }
                else
                {
                    Log.Error( "Storage", "Failed to load at path: " + path );
                }
            }
            else if ( pathType == PathType.Filepath )
            {
                string path = GetPath( PathType.Filepath, name, group );
                try
                {
                    text = System.IO.File.ReadAllText( path );
                } 
                catch ( Exception e )
                {
                    Log.Error( "Storage", "Could not read file: " + e.Message );
                }
            }

            return !string.IsNullOrEmpty( text );
        }

        private bool SaveAsset( string text, string name, string group )
        {
            string path = GetPath( PathType.Filepath, name, group );
            return SaveAsset( text, path );
        }

        /// <summary>
        /// Looks only at the text after the last '/' or '\', so a dot in a folder name does not
        /// count. With no separator LastIndexOf gives -1 and the whole path is checked. E.g.
        /// C:\saves\a.json checks a.json and returns true, while saves.v2/data checks data and
        /// returns false.
        /// </summary>
        private bool ContainsFileExtension( string path )
        {
            // Only the last path segment is checked, whether it follows a '/' or a '\' separator.
            var index = Math.Max( path.LastIndexOf( "/" ), path.LastIndexOf( "\\" ) );

            var sub = path.Substring( index + 1 );
            return sub.Contains( "." );
        }

        // returns true if saved ok
        private bool SaveAsset( string text, string path )
        {
            // Rejects null, empty and the bare {} object, logging the path and returning false;
            // any other text returns true.
            try
            {
                if ( String.IsNullOrEmpty( text ) || text == "{}" )
                {
                    Log.Error( "Storage", "Cancelled save of resource but saw text was empty: " + path );
                    return false;
                }
            }
            catch ( Exception e )
            {
                Log.Error( "Storage", "Failed to save resource at path: " + path + ". Caught Exception: " + e.Message + "\n\n" + e.StackTrace );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins prefix, group and name with dots. A null group or name appends nothing, e.g.
        /// Save..Stats for a null group.
        /// </summary>
        private string GetPrefKey( string name, string group )
        {
            var builder = new StringBuilder( StoragePrefPrefix );
            builder.Append(".");
            builder.Append(group);
            builder.Append(".");
            builder.Append(name);

            return builder.ToString();
        }

        /// <summary>
        /// The Filepath form is the absolute Resources folder, then group/name, then the format
        /// extension. The Assetpath form is just group/name, the relative, extensionless path
        /// Resources.Load expects. E.g. group Items and name Sword give Items/Sword or &lt;data
        /// path&gt;/Resources/Items/Sword.json.
        /// </summary>
        private string GetPath( PathType pathType, string name, string group )
        {
            var builder = new StringBuilder();
            if ( pathType == PathType.Filepath )
                builder.Append( _resourceFolderFileDestination );
            builder.Append( group );
            builder.Append( "/" );
            builder.Append( name );
            if ( pathType == PathType.Filepath )
                builder.Append( GetJsonDotNetExtension( _format ) );

            return builder.ToString();
        }

        /// <summary>
        /// Decides from the serializer's configured format: Json gets .json, and any other format
        /// is logged and gets .txt.
        /// </summary>
        private string GetJsonDotNetExtension( StorageFormat format )
        {
            if ( _format == StorageFormat.Json )
            {
                return ".json";
            }
            Log.Error( "Storage", "format is not a valid for json dot net: " + _format );
            return ".txt";
        }
    }
}
