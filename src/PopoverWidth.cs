/*
 * Typed string for the popover width modes relative, adaptive and ignore. It converts implicitly
 * to its Value, and PopoverWidths builds a fresh value on each read.
 */
using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public readonly record struct PopoverWidth(string Value)
{
    public override string ToString()
    {
        return Value;
    }

    public static implicit operator string(PopoverWidth popoverWidth) => popoverWidth.ToString();
}

public static class PopoverWidths
{
    public static PopoverWidth Relative => new("relative");
    public static PopoverWidth Adaptive => new("adaptive");
    public static PopoverWidth Ignore => new("ignore");
}
