/*
 * TimeSpan value label whose format uses placeholders 0 to 4 for days, hours, minutes, seconds and
 * milliseconds, and which clamps negative spans to zero unless allowNegative is set.
 */
using System;
using Brimedor.UI;
using UnityEngine;

[Serializable]
public class TimeSpanLabel : ValueLabel<TimeSpan>
{
    [SerializeField]
    bool allowNegative;

    public void Start()
    {
        UpdateLayout ();
    }

    public override void Reset ()
    {
        base.Reset ();

        // The default shows minutes and seconds only, so 1 h 2 min 5 s renders as 02:05.
        Format = "{2:00}:{3:00}";
    }

    protected override string CreateFormat()
    {
        if(!allowNegative)
        {
            if(Value.TotalMilliseconds < 0)
            {
                return String.Format(Format, 0, 0, 0, 0, 0);
            }        
        }

        return String.Format(Format, 
            Value.Days, Value.Hours, Value.Minutes, Value.Seconds, Value.Milliseconds);
    }
}
