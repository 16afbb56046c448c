/*
 * Typed string for the flip behaviour names flip-never, flip-onopen and flip-always. ToString and
 * the implicit string conversion return Value unchanged.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public readonly record struct OverflowBehavior(string Value)
{
    public override string ToString()
    {
        return Value;
    }

    public static implicit operator string(OverflowBehavior overflowBehavior) => overflowBehavior.ToString();
}

/// <summary>
/// Each property returns a new value per read, and values compare equal by their string.
/// </summary>
public static class OverflowBehaviors
{
    public static OverflowBehavior FlipNever => new("flip-never");
    public static OverflowBehavior FlipOnOpen => new("flip-onopen");
    public static OverflowBehavior FlipAlways => new("flip-always");
}
