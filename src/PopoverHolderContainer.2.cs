using System.Collections.Concurrent;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Pairs a holder with the operation applied to it, for observer notifications.
/// </summary>
public class PopoverHolderContainer(PopoverHolderOperation operation, IPopoverHolder item)
{
    public PopoverHolderOperation Operation { get; } = operation;
    public IPopoverHolder Item { get; } = item;
}
