namespace SELVILOR.MuiBlazor;

/// <summary>
/// Configuration options for the snackbar system.
/// </summary>
public sealed partial record SnackbarConfiguration
{
    /// <summary>
    /// The maximum number of snackbars to display at once. Default: 10.
    /// </summary>
    public int MaxDisplayedSnackbars { get; init; } = 10;

    /// <summary>
    /// The default timeout for snackbars in milliseconds. Set to 0 or Timeout.Infinite for no auto-dismiss. Default: 5000.
    /// </summary>
    public int DisplayTimeout { get; init; } = 5000;

    /// <summary>
    /// The default variant for snackbars. Default: Filled.
    /// </summary>
    public Variant SnackbarVariant { get; init; } = Variants.Filled;

    /// <summary>
    /// Whether to clear all snackbars on navigation. Default: false.
    /// </summary>
    public bool ClearOnNavigation { get; init; } = false;

    /// <summary>
    /// Whether to prevent duplicate snackbars (same message). Default: false.
    /// </summary>
    public bool PreventDuplicates { get; init; } = false;

    /// <summary>
    /// Whether new snackbars should appear at the top. Default: true.
    /// </summary>
    public bool NewestOnTop { get; init; } = true;

    /// <summary>
    /// The CSS class for positioning snackbars. Default: "wf-mui-snackbar-location-top-left".
    /// </summary>
    public string PositionClass { get; init; } = "wf-mui-snackbar-location-top-left";
}
