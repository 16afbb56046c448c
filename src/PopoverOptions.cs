namespace SELVILOR.MuiBlazor;

/// <summary>
/// The container for all the options for the popover system.
/// </summary>
public partial class PopoverOptions
{
    /// <summary>
    /// Makes it so a container is required to be present for the popover to work.
    /// </summary>
    public bool CheckForPopoverProvider { get; set; } = true;

    /// <summary>
    /// The class on the container for all the popovers.
    /// </summary>
    public string ContainerClass { get; set; } = "wf-mui-container";

    /// <summary>
    /// The amount of pixels of margin that the popover will use to make sure that it does not go over the edge of the screen.
    /// </summary>
    public int FlipMargin { get; set; }

    /// <summary>
    /// How long the queue should wait after potentially adding a new container.<br />
    /// each time a new container is added to the queue to increase consistency of the queue system a batch should collect all the new containers.
    /// </summary>
    public TimeSpan QueueDelay { get; set; } = TimeSpan.FromSeconds(0.5);

    /// <summary>
    /// Makes it so if another popover provider is found with the same name as the current popover provider an exception is thrown.<br />
    /// If this is false, the current popover provider will use the already existing popover provider of this name
    /// </summary>
    public bool ThrowOnDuplicateProvider { get; set; } = true;
}
