using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers on numbers, colours, strings and game objects.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Adds the decimal digits of a non-negative number to digits, most significant first; 0 gives
    /// a single 0.
    /// </summary>
    public static void FindDigits(int number, List<int> digits)
    {
        var start = digits.Count;
        do
        {
            digits.Insert(start, number % 10);
            number /= 10;
        }
        while (number > 0);
    }

    /// <summary>
    /// The colour as six hex digits, RRGGBB, as NGUI colour tags write it.
    /// </summary>
    public static string ToNGUIHex(this Color color)
    {
        return ToHexByte(color.r) + ToHexByte(color.g) + ToHexByte(color.b);
    }

    private static string ToHexByte(float channel)
    {
        return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("X2");
    }

    /// <summary>
    /// Reads RRGGBB or RRGGBBAA, with or without a leading '#'; alpha defaults to opaque.
    /// </summary>
    public static Color FromHex(this string hex)
    {
        hex = hex.TrimStart('#');
        var a = hex.Length >= 8 ? FromHexByte(hex, 6) : 1f;
        return new Color(FromHexByte(hex, 0), FromHexByte(hex, 2), FromHexByte(hex, 4), a);
    }

    private static float FromHexByte(string hex, int index)
    {
        return int.Parse(hex.Substring(index, 2), NumberStyles.HexNumber) / 255f;
    }

    public static GameObject FindGameObjectChild(this GameObject gameObject, string path)
    {
        return gameObject.transform.FindGameObjectChild(path);
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        var transform = gameObject.transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetLayerRecursively(layer);
        }
    }
}
