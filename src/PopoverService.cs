using System.Collections.Concurrent;
using Microsoft.Extensions.Options;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Keeps the holders of the popovers of one user and tells the subscribed PopoverProviders when
/// they change. A holder that no provider renders within MaxResponseTime is dropped by a
/// monitoring worker that runs from the first popover until the service is disposed.
/// </summary>
public class PopoverService : IPopoverService
{
    private readonly ConcurrentDictionary<Guid, PopoverHolder> _holders = new();
    private readonly List<IPopoverObserver> _observers = [];
    private readonly TimeProvider _timeProvider;
    private PopoverMonitor? _monitor;

    public PopoverService(IOptions<PopoverOptions> options, TimeProvider timeProvider)
    {
        PopoverOptions = options.Value;
        _timeProvider = timeProvider;
    }

    public PopoverOptions PopoverOptions { get; }

    public IEnumerable<IPopoverHolder> ActivePopovers => _holders.Values;

    public bool IsInitialized { get; private set; }

    private DateTime Now => _timeProvider.GetUtcNow().UtcDateTime;

    public void Subscribe(IPopoverObserver observer)
    {
        lock (_observers)
        {
            if (_observers.All(x => x.Id != observer.Id))
            {
                _observers.Add(observer);
            }
        }

        IsInitialized = true;
    }

    public void Unsubscribe(IPopoverObserver observer)
    {
        lock (_observers)
        {
            _observers.RemoveAll(x => x.Id == observer.Id);
        }
    }

    public ValueTask<int> GetProviderCountAsync()
    {
        lock (_observers)
        {
            return ValueTask.FromResult(_observers.Count);
        }
    }

    public async Task CreatePopoverAsync(IPopover popover)
    {
        if (PopoverOptions.CheckForPopoverProvider && await GetProviderCountAsync() == 0)
        {
            throw new InvalidOperationException(
                "No PopoverProvider is subscribed. Add <PopoverProvider /> to the layout, before the content that holds popovers.");
        }

        var now = Now;
        var holder = new PopoverHolder(popover.Id, now);
        holder.CopyFrom(popover, now);
        _holders[popover.Id] = holder;
        StartMonitoring();
        await NotifyAsync(PopoverHolderOperation.Create, holder);
    }

    public async Task<bool> UpdatePopoverAsync(IPopover popover)
    {
        if (!_holders.TryGetValue(popover.Id, out var holder))
        {
            return false;
        }

        holder.CopyFrom(popover, Now);
        holder.Rerender();
        await NotifyAsync(PopoverHolderOperation.Update, holder);
        return true;
    }

    public async Task<bool> DestroyPopoverAsync(IPopover popover)
    {
        if (!_holders.TryRemove(popover.Id, out var holder))
        {
            return false;
        }

        holder.MarkDetached();
        await NotifyAsync(PopoverHolderOperation.Remove, holder);
        return true;
    }

    /// <summary>
    /// Called by the monitor with the holders no provider has rendered yet; those waiting longer
    /// than MaxResponseTime are dropped.
    /// </summary>
    public async Task OnBatchTimerElapsedAsync(IReadOnlyCollection<PopoverHolder> items, CancellationToken cancellationToken = default)
    {
        foreach (var holder in items)
        {
            if (holder.IsConnected || Now - holder.CreatedAt <= PopoverOptions.MaxResponseTime)
            {
                continue;
            }

            if (_holders.TryRemove(holder.Id, out _))
            {
                holder.MarkDetached();
                await NotifyAsync(PopoverHolderOperation.Remove, holder, cancellationToken);
            }
        }
    }

    public async ValueTask DisposeAsync()
    {
        if (_monitor is not null)
        {
            await _monitor.StopAsync(CancellationToken.None);
            _monitor.Dispose();
        }

        _holders.Clear();
        GC.SuppressFinalize(this);
    }

    private void StartMonitoring()
    {
        if (_monitor is not null)
        {
            return;
        }

        _monitor = new PopoverMonitor(this);
        _ = _monitor.StartAsync();
    }

    private async Task NotifyAsync(PopoverHolderOperation operation, PopoverHolder holder, CancellationToken cancellationToken = default)
    {
        IPopoverObserver[] observers;
        lock (_observers)
        {
            observers = _observers.ToArray();
        }

        var container = new PopoverHolderContainer(operation, holder);
        foreach (var observer in observers)
        {
            await observer.PopoverCollectionUpdatedNotificationAsync(container, cancellationToken);
        }
    }

    /// <summary>
    /// Every MonitoringInterval hands the holders not yet connected to the service. It is started
    /// from a component's render, so its ticks leave that synchronization context: the loop must
    /// not hold the renderer's dispatcher, and a removal reaches the provider through InvokeAsync.
    /// </summary>
    private sealed class PopoverMonitor(PopoverService service) : BackgroundWorkerBase
    {
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            using var timer = new PeriodicTimer(service.PopoverOptions.MonitoringInterval, service._timeProvider);
            try
            {
                while (await timer.WaitForNextTickAsync(stoppingToken).ConfigureAwait(false))
                {
                    var waiting = service._holders.Values.Where(x => !x.IsConnected).ToArray();
                    if (waiting.Length > 0)
                    {
                        await service.OnBatchTimerElapsedAsync(waiting, stoppingToken).ConfigureAwait(false);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Stopped by the service's disposal.
            }
        }
    }
}
