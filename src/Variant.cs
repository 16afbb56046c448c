/*
 * Typed string for the variant names underlined, outlined, filled and none. It converts implicitly
 * to its Value string, and Variants creates a fresh Variant on each read.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public readonly record struct Variant(string Value)
{
    public override string ToString()
    {
        return Value;
    }

    public static implicit operator string(Variant variant) => variant.ToString();
}

public static class Variants
{
    public static Variant Underlined => new("underlined");
    public static Variant Outlined => new("outlined");
    public static Variant Filled => new("filled");
    public static Variant None => new("none");
}
