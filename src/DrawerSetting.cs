/*
 * Holds three width strings, each defaulting to "250px" unless set at creation.
 */
namespace SELVILOR.MuiBlazor;


public sealed record DrawerSetting
{
    public string Width { get; init; } = "250px";
    public string WidthEnd { get; init; } = "250px";
    public string WidthStart { get; init; } = "250px";
}
