/*
 * Value label for DateTime whose Reset defaults the format to 12-hour hh:mm:ss.
 */
using System;
using Brimedor.UI;

[Serializable]
public class DateTimeLabel : ValueLabel<DateTime>
{
    public override void Reset()
    {
        base.Reset();
        this.Format = "{0:hh:mm:ss}";

    }

}
