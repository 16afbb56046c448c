namespace SELVILOR.MuiBlazor;

public partial record SnackbarConfiguration
{
    /// <summary>
    /// Position and Variant repeat PositionClass and SnackbarVariant, which are the settings the
    /// snackbars read: they appear where PositionClass puts them (top-left by default), in
    /// SnackbarVariant.
    /// </summary>
    public Origin Position { get; set; } = Origins.BottomLeft;

    public Variant Variant { get; set; } = Variants.Filled;

    /// <summary>
    /// All durations are in milliseconds: 300 to show, 3000 visible, 300 to hide, about 3.6 seconds
    /// in total.
    /// </summary>
    public int ShowTransitionDuration { get; set; } = 300;

    public int VisibleStateDuration { get; set; } = 3000;

    public int HideTransitionDuration { get; set; } = 300;

    public bool ShowCloseIcon { get; set; } = true;
}
