/*
 * Declares window width tracking: add or remove a resize listener, read the current width, and
 * hear width changes as an int event.
 */
namespace SELVILOR.MuiBlazor;

public interface IWindowResizeService
{
    Task AddResizeListener();

    Task<int> GetCurrentWindowWidth();

    event EventHandler<int> OnWindowWidthChange;

    Task RemoveResizeListener();
}
