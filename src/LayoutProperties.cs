namespace SELVILOR.MuiBlazor;

public sealed record LayoutProperties
{
    /// <summary>
    /// Both defaults are the first member of their enums unless set.
    /// </summary>
    public Variant DefaultVariant { get; init; }
    public ButtonVariant DefaultButtonVariant { get; init; }
    /// <summary>
    /// Unset height stays zero.
    /// </summary>
    public int AppBarHeight { get; init; }
    /// <summary>
    /// Button Radius in pixel. Expects a valid CSS string (e.g., "8px")
    /// <remarks>defaults to "8px".</remarks>
    /// </summary>
    public string ButtonRadius { get; set; } = "8px";
}
