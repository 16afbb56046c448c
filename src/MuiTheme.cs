namespace SELVILOR.MuiBlazor;

///     <para>
///         The theme class for defining themes in Mui Components.
///         <br />
///         Bind a custom theme (does not inherit MuiTheme) using the following extension method:
///     </para>
///     <example>
///         <code>
/// builder.Services.AddMuiBlazor();
/// builder.Services.AddMuiTheme();
/// builder.Services.BindCustomTheme&lt;CustomTheme&gt;(); 
/// </code>
///     </example>
///     <para>
///         And in _Imports.razor add the namespace used for your custom theme.
///     </para>
///     <para>
///         Inject CustomTheme (not MuiTheme) wherever you need one.
///     </para>
public sealed record MuiTheme
{
    /// <summary>
    /// Every settings object starts with a default instance, so none is null unless an initializer
    /// sets it so.
    /// </summary>
    public LayoutProperties LayoutProperties { get; init; } = new LayoutProperties();

    public DarkMode Dark { get; init; } = new DarkMode();

    public LightMode Light { get; init; } = new LightMode();

    /// <summary>
    ///     The z-index defines the stacking order of elements. The higher the z-index the more in front the element is rendered.
    /// </summary>
    public ZIndex ZIndex { get; init; } = new ZIndex();

    /// <summary>
    ///     Typography describes all available css classes that are exposed for text in mui.
    /// </summary>
    public Typography Typography { get; init; } = new Typography();

    /// <summary>
    ///     Drawer settings are used by drawer and drawer related components.
    /// </summary>
    public DrawerSetting Drawer { get; init; } = new DrawerSetting();

    /// <summary>
    /// This is the only member that can change after construction, and only through SetLayoutMode.
    /// Record equality and with-copies include it, so two themes differing only in mode compare
    /// unequal.
    /// </summary>
    public bool IsDarkMode { get; private set; }

    /// <summary>
    ///     Set dark mode to Mui layout.
    /// </summary>
    /// <param name="isDarkMode">Whether layout is dark mode.</param>
    public void SetLayoutMode(bool isDarkMode)
    {
        // Only the flag changes here. The Dark and Light settings both stay as they are.
        IsDarkMode = isDarkMode;
    }
}
