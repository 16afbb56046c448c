/*
 * Holds a color palette with one ColorCode per role, each given a hex default, and most roles pair
 * a fill with the color of text drawn on it. The two sealed subclasses add nothing, so every mode
 * starts with identical colors until values are overridden or set.
 */
namespace SELVILOR.MuiBlazor;

public abstract record Mode
{
    #region Palette

    public virtual ColorCode Primary { get; init; } = new("#1976D2");
    public virtual ColorCode PrimaryText { get; init; } = new("#FFFFFF");

    public virtual ColorCode Secondary { get; init; } = new("#FF9800");
    public virtual ColorCode SecondaryText { get; init; } = new("#FFFFFF");

    public virtual ColorCode Disable { get; init; } = new("#BDBDBD");
    public virtual ColorCode DisableText { get; init; } = new("#9E9E9E");

    public virtual ColorCode DefaultBorder { get; init; } = new("#E0E0E0");

    public virtual ColorCode Warning { get; init; } = new("#FFA000");
    public virtual ColorCode WarningText { get; init; } = new("#212121");

    public virtual ColorCode Error { get; init; } = new("#D32F2F");
    public virtual ColorCode ErrorText { get; init; } = new("#FFFFFF");

    public virtual ColorCode Info { get; init; } = new("#0288D1");
    public virtual ColorCode InfoText { get; init; } = new("#FFFFFF");

    public virtual ColorCode Success { get; init; } = new("#388E3C");
    public virtual ColorCode SuccessText { get; init; } = new("#FFFFFF");

    public virtual ColorCode Surface { get; init; } = new("#FFFFFF");
    public virtual ColorCode AppBar { get; init; } = new("#212121");
    public virtual ColorCode AppBarText { get; init; } = new("#FFFFFF");
    public virtual ColorCode Ripple { get; init; } = new("#E0E0E0");

    public virtual ColorCode Drawer { get; init; } = new("#FAFAFA");
    public virtual ColorCode DrawerText { get; init; } = new("#212121");

    public virtual ColorCode MenuBackground { get; init; } = new("#F5F5F5");
    public virtual ColorCode MenuText { get; init; } = new("#212121");

    public virtual ColorCode Text { get; init; } = new("#212121");
    /// <summary>
    /// Unlike the other colors, Background has a setter, so it can change on an existing instance
    /// and not only at initialization.
    /// </summary>
    public virtual ColorCode Background { get; set; } = new("#F0F2F5");

    #endregion Palette
}

/// <summary>
/// Overrides nothing, yet a DarkMode and a LightMode with equal colors still compare unequal under
/// record equality because their types differ.
/// </summary>
public sealed record DarkMode : Mode
{
}

public sealed record LightMode : Mode
{
}
