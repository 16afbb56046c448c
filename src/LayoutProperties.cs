namespace SELVILOR.MuiBlazor;

public sealed record LayoutProperties
{
    /// <summary>
    /// Both default to the first member unless set: Variants.Underlined and ButtonVariant.Filled.
    /// </summary>
    public Variant DefaultVariant { get; init; } = Variants.Underlined;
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
