namespace SELVILOR.MuiBlazor;

/// <summary>
/// A container for a Material Symbol value. Material Symbols <see href="https://fonts.google.com/icons"/>
/// </summary>
public record MaterialSymbol(string Symbol) : IEquatable<MaterialSymbol>
{
    public override string ToString() => Symbol;
    /// <summary>
    /// This conversion is explicit, unlike the other wrappers, so using it as a string needs a
    /// cast.
    /// </summary>
    public static explicit operator string(MaterialSymbol symbol) => symbol.ToString();
}
