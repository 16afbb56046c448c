/*
 * Receives each popover collection change as a PopoverHolderContainer, and carries an Id that
 * identifies the subscriber.
 */
namespace SELVILOR.MuiBlazor;

public interface IPopoverObserver
{
    public Guid Id { get; }

    Task PopoverCollectionUpdatedNotificationAsync(
        PopoverHolderContainer container,
        CancellationToken cancellationToken = default);
}
