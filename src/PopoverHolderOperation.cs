/*
 * Names the change a PopoverHolderContainer reports: a holder created, removed or updated.
 */
namespace SELVILOR.MuiBlazor;

public enum PopoverHolderOperation
{
    Create,
    Remove,
    Update
}
