/*
 * Pairs a popover holder operation with the read-only collection of holders it applies to, both
 * fixed at construction.
 */
namespace SELVILOR.MuiBlazor;

public sealed partial record PopoverHolderContainer
{
    public PopoverHolderContainer(PopoverHolderOperation operation, IReadOnlyCollection<IPopoverHolder> holders)
    {
        Holders = holders;
        Operation = operation;
    }

    public PopoverHolderOperation Operation { get; }

    public IReadOnlyCollection<IPopoverHolder> Holders { get; }
}
