/// <summary>
/// Immutable record of one hit-point event: amount, target, percent and display flags, all fixed by
/// the constructor. delayHp is true unless the caller passes false.
/// </summary>
public class TBEventInfo
{
    public TBEventInfo(int hpValue, int targetValue, float percentVal, bool isFinalValue, bool noTipWhenZeroValue, bool delay = true)
    {
        hp = hpValue;
        target = targetValue;
        percent = percentVal;
        isFinal = isFinalValue;
        noTipWhenZero = noTipWhenZeroValue;
        delayHp = delay;
    }

    public bool delayHp { get; private set; }

    public int hp { get; private set; }

    public int target { get; private set; }

    public bool isFinal { get; private set; }

    public bool noTipWhenZero { get; private set; }

    public float percent { get; private set; }
}
