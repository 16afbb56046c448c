namespace SELVILOR.MuiBlazor;

/// <summary>
/// Normal is the default, so an unspecified severity renders neutral.
/// </summary>
public enum Severity
{
    /// <summary>
    ///     Default is a neutral alert, or can be used for example as error alert
    /// </summary>
    Normal,

    /// <summary>
    ///     Information is an alert with primary colors
    /// </summary>
    Info,

    /// <summary>
    ///     Success alert is a green styled alert
    /// </summary>
    Success,

    /// <summary>
    ///     Warning is a yellow styled alert
    /// </summary>
    Warning,

    /// <summary>
    ///     Error is a red styled alert
    /// </summary>
    Error
}
