/*
 * Wraps a placement name such as "top-left" in a typed value. ToString and the implicit string
 * conversion both return Value unchanged, so an Origin can be passed wherever a string is
 * expected. Origins offers nine placements, every pairing of top, center or bottom with left,
 * center or right.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public readonly record struct Origin(string Value)
{
    public override string ToString()
    {
        return Value;
    }

    /// <summary>
    /// A default Origin has a null Value, so converting it yields null.
    /// </summary>
    public static implicit operator string(Origin origin) => origin.ToString();
}

public static class Origins
{
    /// <summary>
    /// Each property builds a new value on every read. Record equality compares Value, so two reads
    /// still compare equal.
    /// </summary>
    public static Origin TopLeft => new("top-left");
    public static Origin TopCenter => new("top-center");
    public static Origin TopRight => new("top-right");
    public static Origin CenterLeft => new("center-left");
    public static Origin CenterCenter => new("center-center");
    public static Origin CenterRight => new("center-right");
    public static Origin BottomLeft => new("bottom-left");
    public static Origin BottomCenter => new("bottom-center");
    public static Origin BottomRight => new("bottom-right");
}
