/*
 * Accumulates CSS declarations or class names into one string. Each append is prefixed with a
 * space, and Build trims the result. The methods change this instance and return it, so calls
 * chain and every reference to the builder sees the appended text.
 */
namespace SELVILOR.MuiBlazor;

public record StyleBuilder
{
    /// <summary>
    /// Starts empty or as the text given to Create. Appends only add to it, and nothing removes
    /// from it.
    /// </summary>
    private string _builder;

    private StyleBuilder()
    {
        _builder = string.Empty;
    }

    private StyleBuilder(string style)
    {
        _builder = style;
    }

    public static StyleBuilder Create()
    {
        return new StyleBuilder();
    }

    public static StyleBuilder Create(string style)
    {
        return new StyleBuilder(style);
    }

    /// <summary>
    /// Create().AddStyle("width", "10px").AddStyle("color", "red").Build() appends " width: 10px;"
    /// then " color: red;", and trimming gives "width: 10px; color: red;".
    /// </summary>
    public StyleBuilder AddStyle(string property, string value)
    {
        _builder += $" {property}: {value};";
        return this;
    }

    public StyleBuilder AddStyle(string property, string value, bool when)
    {
        if (!when)
            return this;

        return AddStyle(property, value);
    }

    /// <summary>
    /// For class names, AddStyle("a").AddStyle("b") builds "a b" once trimmed.
    /// </summary>
    public StyleBuilder AddStyle(string style)
    {
        _builder += " " + style;
        return this;
    }

    public StyleBuilder AddStyle(string style, bool when)
    {
        if (!when)
            return this;

        return AddStyle(style);
    }

    /// <summary>
    /// Empty or whitespace-only content gives string.Empty rather than raw spaces.
    /// </summary>
    public string Build()
    {
        return !string.IsNullOrWhiteSpace(_builder) ? _builder.Trim() : string.Empty;
    }
}
