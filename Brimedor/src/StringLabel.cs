/*
 * String value label whose Reset restores the plain {0} format and whose Start runs UpdateLayout
 * once.
 */
using System;
using Brimedor.UI;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;

[Serializable]
public class StringLabel : ValueLabel<string>
{
    public void Start()
    {
        UpdateLayout ();
    }

    public override void Reset ()
    {
        base.Reset ();

        Format = "{0}";
    }
}
