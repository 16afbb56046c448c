namespace SELVILOR.MuiBlazor;


/// <summary>
/// Three drawer widths, each a CSS length string defaulting to "250px".
/// </summary>
public sealed record DrawerSetting
{
    public string Width { get; init; } = new("250px");
    public string WidthEnd { get; init; } = new("250px");
    public string WidthStart { get; init; } = new("250px");
}
