/*
 * Label whose text is Format filled with the elements of the object array Value by string.Format.
 */
using System;
using UnityEngine;
using Brimedor.UI;

[Serializable]
public class ObjectFormatLabel : ValueLabel<object[]>
{
    protected override string CreateFormat()
    {
        return string.Format(Format, Value);
    }
}
