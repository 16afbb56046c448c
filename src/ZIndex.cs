/*
 * Four layering numbers in steps of 100, from AppBar 1100 up to Snackbar 1400.
 */
namespace SELVILOR.MuiBlazor;

public sealed record ZIndex
{
    public int AppBar { get; init; } = 1100;
    public int Overlay { get; init; } = 1200;
    public int Drawer { get; init; } = 1300;
    public int Snackbar { get; init; } = 1400;
}
