namespace SELVILOR.MuiBlazor;

/// <summary>
/// How a sliding panel is shown: the side it comes from, whether its title bar shows, and how
/// wide it is for each window width.
/// </summary>
public class SlidingPanelOptions
{
    public DrawerPosition Position { get; init; } = DrawerPosition.End;

    public bool HideTitlebar { get; init; }

    /// <summary>
    /// The width for any window width that no entry of ViewPortSizes holds.
    /// </summary>
    public SlidingPanelWidth Width { get; init; } = new(400, SizeUnits.Pixels);

    /// <summary>
    /// Widths for ranges of window widths. Ranges may overlap; the first added that holds the
    /// window width wins, so the narrower device entries go before the broad bands.
    /// </summary>
    public Dictionary<ViewPortWidth, SlidingPanelWidth> ViewPortSizes { get; init; } = new();

    /// <summary>
    /// The panel's width for a window that is viewportWidth px wide.
    /// </summary>
    public SlidingPanelWidth GetOption(int viewportWidth)
    {
        foreach (var (range, width) in ViewPortSizes)
        {
            if (viewportWidth >= range.Minimum && viewportWidth <= range.Maximum)
            {
                return width;
            }
        }

        return Width;
    }
}
