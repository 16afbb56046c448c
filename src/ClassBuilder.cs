/*
 * Builds a space-separated CSS class string step by step: start with Create, chain AddClass calls
 * (optionally gated by a flag), then call Build for the finished text.
 */
namespace SELVILOR.MuiBlazor;

public record ClassBuilder
{
    private string _builder;

    private ClassBuilder()
    {
        _builder = string.Empty;
    }

    private ClassBuilder(string className)
    {
        _builder = className;
    }

    public static ClassBuilder Create()
    {
        return new ClassBuilder();
    }

    public static ClassBuilder Create(string className)
    {
        return new ClassBuilder(className);
    }

    public ClassBuilder AddClass(string className)
    {
        // Each call puts a space before the name, so Create() then AddClass("a") holds " a", which
        // Build trims to "a".
        _builder += " " + className;

        return this;
    }

    public ClassBuilder AddClass(string className, bool when)
    {
        if (!when)
        {
            return this;
        }

        return AddClass(className);
    }

    public string Build()
    {
        // An empty or whitespace-only result comes back as an empty string.
        if (!string.IsNullOrWhiteSpace(_builder))
        {
            return _builder.Trim();
        }

        return string.Empty;
    }
}
