/*
 * Wraps a theme color name as a value that prints as its raw text and converts implicitly to
 * string.
 */
namespace SELVILOR.MuiBlazor;

public readonly record struct ColorCodeName(string Value)
{
    public override string ToString() => Value;
    public static implicit operator string(ColorCodeName origin) => origin.ToString();
}

public static class ColorCodes
{
    /// <summary>
    /// Each access builds a new value, but record equality compares Value, so two Primary results
    /// are equal.
    /// </summary>
    public static ColorCodeName Primary => new ColorCodeName("primary");
    public static ColorCodeName Secondary => new ColorCodeName("secondary");
    public static ColorCodeName Success => new ColorCodeName("success");
    public static ColorCodeName Warning => new ColorCodeName("warning");
    public static ColorCodeName Error => new ColorCodeName("error");
    public static ColorCodeName Info => new ColorCodeName("info");
}
