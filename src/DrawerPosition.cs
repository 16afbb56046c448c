namespace SELVILOR.MuiBlazor;

/// <summary>
/// Start is the default value.
/// </summary>
public enum DrawerPosition
{
    /// <summary>
    ///     On the left
    /// </summary>
    Start,

    /// <summary>
    ///     On the right
    /// </summary>
    End
}
