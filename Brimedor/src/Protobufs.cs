/*
 * Converts objects to and from base64 strings of protobuf bytes, using one shared
 * TrollsSerializer. Decoding failures are logged and yield a new TData, and encoding failures
 * yield an empty string, so callers get a value instead of an exception for the handled error
 * types.
 */
using System;
using System.IO;

using ProtoBuf;

public static class Protobufs
{
    /// <summary>
    /// Shared by every conversion in this class.
    /// </summary>
    public static readonly TrollsSerializer Serializer = new TrollsSerializer();

    /// <summary>
    ///     Deserializes a protobuf from a base64-encoded string.
    /// </summary>
    /// <typeparam name="TData" />
    /// <param name="base64String"> The input string. </param>
    public static TData ToData<TData>(string base64String) where TData : class, new()
    {
        var stream = ToStream(base64String);

        var data = new TData();
        // Empty input or invalid base64 gives a null stream, so the caller gets a
        // default-constructed object.
        if (stream == null)
        {
            return data;
        }

        try
        {
            // Deserializes into the instance already created; if a ProtoException is caught, that
            // instance is still returned, possibly partly filled.
            Serializer.Deserialize(stream, data, typeof(TData));
        }
        catch (ProtoException e)
        {
            Log.Error("Storage", "Unable to deserialize protobuf: " + e + "\n" + e.StackTrace);
        }

        return data;
    }

    /// <summary>
    ///     Serializes a protobuf to a base64-encoded string.
    /// </summary>
    /// <typeparam name="TData" />
    /// <param name="data"> The input data. </param>
    public static string ToBase64String<TData>(TData data) where TData : class, new()
    {
        // A failed serialization returns zero bytes, which encode to an empty string.
        return ToBase64String(ToByteArray(data));
    }

    private static MemoryStream ToStream(string base64String)
    {
        if (string.IsNullOrEmpty(base64String))
        {
            return null;
        }

        try
        {
            return new MemoryStream(ToByteArray(base64String));
        }
        catch (FormatException e)
        {
            // Convert.FromBase64String throws FormatException on malformed input, which is logged
            // here and turned into a null stream.
            Log.Error("Storage", "String to stream conversion failed, illegal format: " + e);
            return null;
        }
    }

    private static string ToBase64String(byte[] array)
    {
        var encodedString = Convert.ToBase64String(array);
        return encodedString;
    }

    private static byte[] ToByteArray(string base64String)
    {
        var bytes = Convert.FromBase64String(base64String);
        return bytes;
    }

    private static byte[] ToByteArray<TData>(TData data) where TData : class, new()
    {
        var stream = new MemoryStream();
        try
        {
            Serializer.Serialize(stream, data);
        }
        catch (ProtoException e)
        {
            Log.Error("Storage", "Unable to serialize protobuf: " + e + "\n" + e.StackTrace);
            // An empty array signals failure, and callers of ToBase64String receive it as an empty
            // string.
            return new byte[0];
        }

        // ToArray copies only the bytes written, not the stream's spare capacity.
        return stream.ToArray();
    }
}
