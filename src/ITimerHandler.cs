/*
 * Handles a batch of items when a timer elapses. The in modifier makes it contravariant, so a
 * handler of a base type accepts batches of derived items.
 */
namespace SELVILOR.MuiBlazor;

public interface ITimerHandler<in TItems>
{
    Task OnBatchTimerElapsedAsync(IReadOnlyCollection<TItems> items, CancellationToken cancellationToken = default);
}
