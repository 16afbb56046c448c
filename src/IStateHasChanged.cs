/*
 * Exposes one StateHasChanged method, so other code can call it through this interface.
 */
namespace SELVILOR.MuiBlazor;

public interface IStateHasChanged
{
    void StateHasChanged();
}
