/*
 * Clamps double, byte and int values into an inclusive range; the single-bound overloads use zero
 * as the minimum.
 */
namespace SELVILOR.MuiBlazor;

public static class KeepInRangeExtensions
{
    public static double EnsureRange(this double input, double max)
    {
        return EnsureRange(input, 0, max);
    }

    public static double EnsureRange(this double input, double min, double max)
    {
        // Min applies the upper bound first and Max then applies the lower one, so when min
        // exceeds max the result is min: EnsureRange(5, 10, 3) gives 10.
        return Math.Max(min, Math.Min(max, input));
    }

    public static byte EnsureRange(this byte input, byte max)
    {
        return EnsureRange(input, (byte)0, max);
    }

    public static byte EnsureRange(this byte input, byte min, byte max)
    {
        return Math.Max(min, Math.Min(max, input));
    }

    public static byte EnsureRangeToByte(this int input)
    {
        // Goes through the int overload, so 300 becomes 255 and -4 becomes 0 before the cast,
        // which therefore cannot wrap.
        return (byte)EnsureRange(input, byte.MinValue, byte.MaxValue);
    }

    public static int EnsureRange(this int input, int max)
    {
        return EnsureRange(input, 0, max);
    }

    public static int EnsureRange(this int input, int min, int max)
    {
        return Math.Max(min, Math.Min(max, input));
    }
}
