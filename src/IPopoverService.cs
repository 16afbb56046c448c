/*
 * Central popover contract. Observers Subscribe and Unsubscribe, and popovers are created, updated
 * and destroyed through it. As an ITimerHandler of PopoverHolder it also takes batches of holders,
 * and it is disposed asynchronously.
 */
namespace SELVILOR.MuiBlazor;

public interface IPopoverService : IAsyncDisposable, ITimerHandler<PopoverHolder>
{
    PopoverOptions PopoverOptions { get; }
    IEnumerable<IPopoverHolder> ActivePopovers { get; }

    void Subscribe(IPopoverObserver observer);

    void Unsubscribe(IPopoverObserver observer);

    Task CreatePopoverAsync(IPopover popover);

    /// <summary>
    /// Update and destroy return a bool, while create returns only a Task.
    /// </summary>
    Task<bool> UpdatePopoverAsync(IPopover popover);

    Task<bool> DestroyPopoverAsync(IPopover popover);

    ValueTask<int> GetProviderCountAsync();

    bool IsInitialized { get; }
}
