/*
 * Relays sliding-panel requests between callers and listeners: each Perform method raises a
 * private event, and each public event passes every subscribe and unsubscribe to the shared
 * GateKeeper along with the handler, a callback that changes the private event, and the event
 * name.
 */
namespace SELVILOR.MuiBlazor;

/// <inheritdoc />
public class SlidingPanelService : ISlidingPanelService
{
    /// <summary>
    /// Backing event that PerformClose raises; it changes only when GateKeeper runs the callback
    /// passed from the Close accessors.
    /// </summary>
    private event EventHandler? OnClose;

    /// <inheritdoc />
    public event EventHandler? Close
    {
        add => GateKeeper.AddSubscriber(
            value,
            () => OnClose += value,
            nameof(Close));
        remove => GateKeeper.RemoveSubscriber(
            value,
            () => OnClose -= value,
            nameof(Close));
    }

    /// <inheritdoc />
    public void PerformClose() => OnClose?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Handlers get the SlidingPanelContent passed to PerformOpen; with no subscribers the
    /// null-conditional invoke does nothing.
    /// </summary>
    private event EventHandler<SlidingPanelContent>? OnOpen;

    /// <inheritdoc />
    public event EventHandler<SlidingPanelContent>? Open
    {
        add => GateKeeper.AddSubscriber(
            value,
            () => OnOpen += value,
            nameof(Open));
        remove => GateKeeper.RemoveSubscriber(
            value,
            () => OnOpen -= value,
            nameof(Open));
    }

    /// <inheritdoc />
    public void PerformOpen(SlidingPanelContent content) => OnOpen?.Invoke(this, content);

    /// <summary>
    /// Typed as nullable object, so Save handlers receive whatever PerformSave is given, including
    /// null.
    /// </summary>
    private event EventHandler<object?>? OnSave;

    /// <inheritdoc />
    public event EventHandler<object?>? Save
    {
        add => GateKeeper.AddSubscriber(
            value,
            () => OnSave += value,
            nameof(Save));
        remove => GateKeeper.RemoveSubscriber(
            value,
            () => OnSave -= value,
            nameof(Save));
    }
    /// <inheritdoc />
    public void PerformSave(object? currentItem) => OnSave?.Invoke(this, currentItem);

    /// <inheritdoc />
    public void PerformSaveAndClose(object? currentItem)
    {
        // Save handlers run first and close handlers second; an exception thrown by a save handler
        // propagates out, so PerformClose is not reached.
        PerformSave(currentItem);
        PerformClose();
    }

    private event EventHandler? OnStopLoading;

    /// <inheritdoc />
    public event EventHandler? StopLoading
    {
        add => GateKeeper.AddSubscriber(
            value,
            () => OnStopLoading += value,
            nameof(StopLoading));
        remove => GateKeeper.RemoveSubscriber(
            value,
            () => OnStopLoading -= value,
            nameof(StopLoading));
    }

    /// <inheritdoc />
    public void PerformStopLoading() => OnStopLoading?.Invoke(this, EventArgs.Empty);

    /// <inheritdoc />
    public GateKeeper GateKeeper { get; } = new();
}
