namespace SELVILOR.MuiBlazor;

public sealed partial class PopoverOptions
{
    /// <summary>
    /// Constructor assignments run after the property initializers. The effective defaults are
    /// therefore 5 seconds and 0.5 seconds, not 3 seconds.
    /// </summary>
    public PopoverOptions()
    {
        MaxResponseTime = TimeSpan.FromSeconds(5);
        MonitoringInterval = TimeSpan.FromSeconds(0.5);
    }

    /// <summary>
    ///     Time from start registration of the renderFragment in the PopoverProvider beyond which the registry will be
    ///     deleted with an error. Not used when using popover api.
    /// </summary>
    public TimeSpan MaxResponseTime { get; set; } = TimeSpan.FromSeconds(5);

    /// <summary>
    ///     The interval by which monitoring of client popover objects is performed. Not used when using popover api.
    /// </summary>
    public TimeSpan MonitoringInterval { get; set; } = TimeSpan.FromSeconds(3);
}
