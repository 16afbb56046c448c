/*
 * Holds a CSS unit suffix such as "px" or "vw", and ToString returns only that suffix. Unlike
 * Origin, Size and Variant, it is a record class with no implicit string conversion, so callers
 * use ToString or interpolation.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public record SizeUnit(string Unit)
{
    public override string ToString()
    {
        return Unit;
    }
}

/// <summary>
/// Each property makes a new instance per read, and record equality still compares Unit.
/// </summary>
public static class SizeUnits
{
    public static SizeUnit Pixels => new("px");
    public static SizeUnit Rem => new("rem");
    public static SizeUnit Em => new("em");
    public static SizeUnit Percent => new("%");

    public static SizeUnit ViewWidth => new("vw");

    // New viewport width units
    public static SizeUnit DynamicViewWidth => new("dvw");

    public static SizeUnit SmallViewWidth => new("svw");
    public static SizeUnit LargeViewWidth => new("lvw");
}
