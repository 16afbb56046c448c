namespace SELVILOR.MuiBlazor;

/// <summary>
/// Top is 0 and therefore the default.
/// </summary>
public enum NavbarPosition
{
    /// <summary>
    ///     Navigation bar at the top of the page
    /// </summary>
    Top = 0,

    /// <summary>
    ///     Navigation bar at the bottom of the page
    /// </summary>
    Bottom = 1
}
