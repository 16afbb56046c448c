namespace SELVILOR.MuiBlazor;

/// <summary>
/// Pairs a holder with the operation applied to it, for observer notifications. The holder is
/// also the whole batch, so observers may read either Item or Holders.
/// </summary>
public partial record PopoverHolderContainer
{
    public PopoverHolderContainer(PopoverHolderOperation operation, IPopoverHolder item)
        : this(operation, new[] { item }) => Item = item;

    /// <summary>
    /// Null for a batch made with the other constructor.
    /// </summary>
    public IPopoverHolder? Item { get; }
}
