/*
 * Stores objects in the binary form produced by a shared static TrollsSerializer and reads them
 * back, using the same two addressing schemes as the JSON serializer: an explicit path, or a name
 * and group pair. Serialised bytes are either Base64-encoded into PlayerPrefs or handed with a
 * .bytes path under the Resources folder to SaveAsset. Reads load the bytes from a Unity TextAsset
 * through Resources.Load or from disk, then rebuild the object through a MemoryStream. The
 * constructor fixes the format to Proto.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;

namespace Brimedor.Storage
{
    public class ProtoBuffDataSerializer : IDataSerializer
    {
        private string _resourceFolderFileDestination;
        private StorageFormat _format;
        public string StoragePrefPrefix { get; private set; }

        /// <summary>
        /// One instance shared by every ProtoBuffDataSerializer.
        /// </summary>
        private static readonly TrollsSerializer ProtoSerializer = new TrollsSerializer();

        public ProtoBuffDataSerializer( string storagePrefPrefix )
        {
            // The constructor is the only place the format is set, so the format guards in each
            // method compare against this value.
            _format = StorageFormat.Proto;
            _resourceFolderFileDestination = Application.dataPath + "/Resources/";
            StoragePrefPrefix = storagePrefPrefix;
        }

        /// <summary>
        /// Serialises into memory, copies out the bytes and passes them to SaveAsset with destPath
        /// plus .bytes. Unlike the JSON version, .bytes is appended even when destPath already has
        /// an extension, e.g. slot.dat becomes slot.dat.bytes. An exception from the serializer is
        /// logged, and the result is then null.
        /// </summary>
        public object Seralize( object obj, PathType pathType, string destPath )
        {
            if ( _format != StorageFormat.Proto )
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                // Returns an empty array here, where the name-based overload returns null.
                return new byte[0];
            }

            var stream = new MemoryStream();
            byte[] bytes = null;
            try
            {
                ProtoSerializer.Serialize( stream, obj );
                bytes = stream.ToArray();

                string destinationPath = destPath + ".bytes";
                SaveAsset( bytes, destinationPath );
            }
            catch ( Exception e )
            {
                Log.Error( "Storage", "obj: " + obj + " destPath: " + destPath + " exception: " + e.Message);
            }

            return bytes;
        }

        /// <summary>
        /// No exception handling here, so serializer errors reach the caller. The bytes are
        /// returned for every destination.
        /// </summary>
        public object Seralize( object obj, string name, string group, StorageLocation destination )
        {
            if ( _format != StorageFormat.Proto )
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                return null;
            }

            var stream = new MemoryStream();
            ProtoSerializer.Serialize( stream, obj );
            var bytes = stream.ToArray();

            switch ( destination )
            {
                case StorageLocation.PlayerPref:
                    // PlayerPrefs holds only strings, so the bytes are stored as Base64 under the
                    // dotted prefix.group.name key.
                    PlayerPrefs.SetString( GetPrefKey( name, group ), Convert.ToBase64String( bytes ) );
                    break;

                case StorageLocation.Resource:
                    // Goes to <data path>/Resources/group/name.bytes.
                    SaveAsset( bytes, name, group );
                    break;
                default:
                    Log.Error( "Storage", "Serialisation destination is not supported: " + destination );
                    break;
            }

            return bytes;
        }

        /// <summary>
        /// Loads the bytes through TryGetAsset and deserialises them into a TData. A failed load is
        /// logged and gives default(TData). A zero-length array counts as loaded and is still
        /// passed to the serializer.
        /// </summary>
        public TData Deserialise<TData>( PathType pathType, string sourcePath )
        {
            if ( _format != StorageFormat.Proto )
            {
                Log.Error( "Storage", "JsonDotNet Serializer does not implement this format: " + _format );
                return default( TData );
            }

            // get the file, nicely
            byte[] bytes;
            if ( TryGetAsset( pathType, sourcePath, out bytes ) )
            {
                if ( bytes.Length == 0 ) { } // set breakpoint here for debugging

                var stream = new MemoryStream( bytes );
                var data = default( TData );
                // The default value is passed as the object to fill, and the returned object is
                // cast to TData, so the result must be of that type or the cast throws.
                data = (TData)ProtoSerializer.Deserialize( stream, data, typeof( TData ) );
                stream.Close();

                return data;
            }
            else
            {
                Log.Error( "Storage", "failed to deserialise byte array at source: " + sourcePath );
            }

            return default( TData );
        }

        /// <summary>
        /// Only the Resource source is handled; any other source, PlayerPref included, is logged
        /// and yields default(TData).
        /// </summary>
        public TData Deserialise<TData>( string name, string group, StorageLocation source )
        {
            if ( _format != StorageFormat.Proto )
            {
                Log.Error( "Storage", "ProtoBuff Serializer does not implement this format: " + _format );
                return default( TData );
            }

            if ( source != StorageLocation.Resource )
            {
                Log.Error( "Storage", "ProtoBuff Serializer does not implement this storage location: " + source );
                return default( TData );
            }

            byte[] bytes;
            // Loads the TextAsset at group/name. Unity imports .bytes files as TextAssets, and
            // their bytes property gives the raw content.
            if ( TryGetAsset( PathType.Assetpath, name, group, out bytes ) )
            {
                if ( bytes.Length == 0 ) { } // set breakpoint here for debugging

                var stream = new MemoryStream( bytes );
                var data = default( TData );
                data = (TData)ProtoSerializer.Deserialize( stream, data, typeof( TData ) );
                stream.Close();

                return data;
            }
            else
            {
                Log.Error( "Storage", "failed to deserialise byte array: " + name );
            }

            return default( TData );
        }

        // try catch all all exceptions that may be thrown while reading a file
        private bool TryGetAsset( PathType pathType, string path, out byte[] bytes )
        {
            // Success means a non-null array, so an empty file succeeds here, unlike in the JSON
            // reader. Assetpath loads a TextAsset through Resources.Load at the path as given.
            // Filepath reads the exact path from disk with no extension added, logging read errors
            // instead of throwing.
            bytes = null;

            if ( pathType == PathType.Assetpath )
            {
                var textAsset = UnityEngine.Resources.Load( path, typeof( TextAsset ) ) as TextAsset;
                if ( textAsset != null )
                {
                    bytes = textAsset.bytes;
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
                    bytes = System.IO.File.ReadAllBytes( path );
                } 
                catch ( Exception e )
                {
                    Log.Error( "Storage", "Could not read file: " + e.Message );
                }
            }

            return bytes != null;
        }

        // try catch all all exceptions that may be thrown while reading a file
        private bool TryGetAsset( PathType pathType, string name, string group, out byte[] bytes )
        {
            // Same rules as the path overload, with the path from GetPath: group/name for
            // Assetpath, <data path>/Resources/group/name.bytes for Filepath.
            bytes = null;

            if ( pathType == PathType.Assetpath )
            {
                string path = GetPath( PathType.Assetpath, name, group );

                var textAsset = UnityEngine.Resources.Load( path, typeof( TextAsset ) ) as TextAsset;
                if ( textAsset != null )
                {
                    bytes = textAsset.bytes;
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
                    bytes = System.IO.File.ReadAllBytes( path );
                } 
                catch ( Exception e )
                {
                    Log.Error( "Storage", "Could not read file: " + e.Message );
                }
            }

            return bytes != null;
        }

        private bool SaveAsset( byte[] bytes, string name, string group )
        {
            string path = GetPath( PathType.Filepath, name, group );
            return SaveAsset( bytes, path );
        }

        // returns true if saved ok
        private bool SaveAsset( byte[] bytes, string path )
        {
            // Rejects only a null array, logging the path; an empty array passes and the method
            // returns true.
            try
            {
                if ( bytes == null )
                {
                    Log.Error( "Storage", "Cancelled save of bytes resource, saw byte array was empty: " + path );
                    return false;
                }
            }
            catch ( Exception e )
            {
                Log.Error( "Storage", "Failed to save bytes resource at path: " + path + ". Caught Exception: " + e.Message + "\n\n" + e.StackTrace );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same key layout as the JSON serializer, e.g. Save.Player.Stats, so both classes produce
        /// the same key for the same prefix, group and name.
        /// </summary>
        private string GetPrefKey( string name, string group )
        {
            var builder = new StringBuilder( StoragePrefPrefix );
            builder.Append( "." );
            builder.Append( group );
            builder.Append( "." );
            builder.Append( name );

            return builder.ToString();
        }

        /// <summary>
        /// E.g. group Items and name Sword give Items/Sword for Resources.Load, or &lt;data
        /// path&gt;/Resources/Items/Sword.bytes for disk.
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
                builder.Append( ".bytes" );

            return builder.ToString();
        }
    }
}
