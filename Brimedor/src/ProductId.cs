/*
 * Serializable holder for one store product string per channel: editor, iOS, Google, Windows Store
 * and Windows Phone. Setting Value writes the same string into all five fields. Reading Value, and
 * so IsNullOrEmpty, looks only at the Google field. ToString prints all five on separate lines.
 */
using System;
using UnityEngine;


/// <summary>
/// Container not for id - but for channel based ids
/// </summary>
[Serializable]
public class ProductId {
    [SerializeField] string editor;
    [SerializeField] string ios;
    [SerializeField] string google;
    [SerializeField] string windowsStore;
    [SerializeField] string windowsPhone;

    public string Value
    {
        get { return google; }

        set
        {
            editor =
            ios =
            google =
            windowsStore =
            windowsPhone = value;
        }
    }

    public override string ToString()
    {
        return "Editor: " + editor + 
            "\r\nIOS: " + ios +
            "\r\nWP8: " + windowsPhone +
            "\r\nWin8: " + windowsStore +
            "\r\nGoogle: " + google + "\r\n";
    }

    public bool IsNullOrEmpty { get { return string.IsNullOrEmpty(Value); } }
}
