namespace SELVILOR.MuiBlazor;

/// <summary>
/// Explicit values keep Filled as the default(ButtonVariant).
/// </summary>
public enum ButtonVariant
{
    /// <summary>
    ///     A button with a filled background
    /// </summary>
    Filled = 0,

    /// <summary>
    ///     A button with a surface and border
    /// </summary>
    Outlined = 1,

    /// <summary>
    ///     A button with no surface or border, only its content
    /// </summary>
    Text = 2
}
