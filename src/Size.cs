/*
 * Typed string for the size names small, medium and large. ToString and the implicit string
 * conversion return Value unchanged, and Sizes builds each value when read.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public readonly record struct Size(string Value)
{
    public override string ToString()
    {
        return Value;
    }

    public static implicit operator string(Size size) => size.ToString();
}

public static class Sizes
{
    public static Size Small => new("small");
    public static Size Medium => new("medium");
    public static Size Large => new("large");
}
