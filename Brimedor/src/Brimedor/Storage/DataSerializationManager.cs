/*
 * Holds one lazily created shared instance whose first access through Instance, Settings or
 * FullTypeSettings runs Init. Init fills two Json.NET settings objects and registers one
 * serializer per StorageFormat, JSON and protobuf. The plain settings drop nulls and defaults,
 * ignore unknown members and use IgnoreReadonlyPropertiesContractResolver. The full-type settings
 * keep the default resolver and add type names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Brimedor.Storage
{
    public class DataSerializationManager
    {
        private static DataSerializationManager _instance;

        public static DataSerializationManager Instance
        {
            get
            {
                if(_instance != null)
                {
                    return _instance;
                }
                _instance = new DataSerializationManager();
                _instance.Init();
                return _instance;
            }
        }

        private void Init()
        {
            _jsonSettings.MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore;
            _jsonSettings.NullValueHandling = NullValueHandling.Ignore;
            // DefaultValueHandling.Ignore leaves out members equal to their type's default, such
            // as 0 or false, when writing.
            _jsonSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
            _jsonSettings.ContractResolver = IgnoreReadonlyPropertiesContractResolver.Instance;

            _fullTypeJsonSettings.MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore;
            _fullTypeJsonSettings.NullValueHandling = NullValueHandling.Ignore;
            _fullTypeJsonSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
            // TypeNameHandling.All writes a $type entry for objects and collections, so they can
            // be read back as their concrete types.
            _fullTypeJsonSettings.TypeNameHandling = TypeNameHandling.All;

            _dataSerializationFascades = new Dictionary<StorageFormat, IDataSerializer>();

            _dataSerializationFascades.Add(StorageFormat.Json, new JsonDotNetDataSerializer(_jsonSettings, StorageFormat.Json, "Brimedor"));
            _dataSerializationFascades.Add(StorageFormat.Proto, new ProtoBuffDataSerializer("Brimedor"));
        }

        private Dictionary<StorageFormat, IDataSerializer> _dataSerializationFascades;

        private JsonSerializerSettings _fullTypeJsonSettings = new JsonSerializerSettings();
        private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings();
        public static JsonSerializerSettings Settings
        {
            get { return Instance._jsonSettings; }
        }

        public static JsonSerializerSettings FullTypeSettings
        {
            get { return Instance._fullTypeJsonSettings; }
        }

        /// <summary>
        /// Only the formats registered in Init are available; any other format throws
        /// NotImplementedException.
        /// </summary>
        public IDataSerializer GetSerializer(StorageFormat format)
        {
            if(_dataSerializationFascades.ContainsKey(format))
            {
                return _dataSerializationFascades[format];
            }
            throw new NotImplementedException("No data serializer is assigned for this storage format '" + format + "' Please add it to this class.");
        }
    }
}
