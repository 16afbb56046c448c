/*
 * Gathers the CSS class names that place a snackbar at one of six screen positions; being
 * constants, they also work in switch cases and attributes.
 */
namespace SELVILOR.MuiBlazor;

public sealed record SnackbarPositions
{
    public const string TopLeft = "wf-mui-snackbar-location-top-left";
    public const string TopRight = "wf-mui-snackbar-location-top-right";
    public const string TopCenter = "wf-mui-snackbar-location-top-center";
    public const string BottomLeft = "wf-mui-snackbar-location-bottom-left";
    public const string BottomRight = "wf-mui-snackbar-location-bottom-right";
    public const string BottomCenter = "wf-mui-snackbar-location-bottom-center";
}
