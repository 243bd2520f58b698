/*
 * Tracks two integers, Value and Apparent, that can be set together or apart. Each setter raises
 * its own event even when the number is unchanged. Delta methods add to the current number of
 * whichever side they touch.
 */
using System;

public class Resource {

    public int Value { get; private set; }
    public int Apparent { get; private set; }

    public event Action<int, bool> ApparentChanged;
       
    public event Action<int> Changed;

    public event Action<int> ChangedDelta;

	/// <summary>
	/// Changed fires on every call, including when the new value equals the old one.
	/// </summary>
	public void UpdateValue(int value) {
        Value = value;
        FireChanged(Value);
    }

	public void UpdateApparent(int value, bool immediate = false) {
        Apparent = value;
        FireApparentChanged(Apparent, immediate);
    }

	public void UpdateValueAndApparentImmediate(int value) {
		UpdateValueAndApparent(value, true);
	}

	public void UpdateValueAndApparent(int value, bool immediate = false) {
		UpdateValue(value);
		UpdateApparent(value, immediate);
	}

	/// <summary>
	/// Value is updated first, so Changed and ChangedDelta reach listeners before ApparentChanged
	/// does.
	/// </summary>
	public void UpdateValueAndApparentDelta(int delta, bool immediate = false) {
		UpdateValueDelta(delta);
		UpdateApparentValueDelta(delta, immediate);
	}

	public void UpdateValueAndApparentImmediateDelta(int delta) {
		UpdateValueAndApparentDelta(delta, true);
	}

    /// <summary>
    /// ChangedDelta fires after Changed and receives only the delta, never the new total.
    /// </summary>
    public void UpdateValueDelta(int delta) {
        UpdateValue(Value + delta);
        if (ChangedDelta != null)
            ChangedDelta(delta);
    }

    /// <summary>
    /// Adds to Apparent, not Value, so an existing gap is kept: with Value 10, Apparent 7 and a
    /// delta of 5 on both, the result is 15 and 12.
    /// </summary>
    public void UpdateApparentValueDelta(int delta, bool immediate) {
        UpdateApparent(Apparent + delta, immediate);
    }

    void FireApparentChanged(int food, bool immediate) {
        if (ApparentChanged != null)
            ApparentChanged(food, immediate);
    }

    void FireChanged(int food) {
        if (Changed != null)
            Changed(food);
    }

}
