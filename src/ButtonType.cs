namespace SELVILOR.MuiBlazor;

/// <summary>
/// Values correspond to the HTML button type attribute.
/// </summary>
public enum ButtonType
{
    /// <summary>
    ///     An Standard button
    /// </summary>
    Button,

    /// <summary>
    ///     Resets a form when clicked
    /// </summary>
    Reset,

    /// <summary>
    ///     Submits a form when clicked
    /// </summary>
    Submit
}
