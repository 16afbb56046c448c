/*
 * Sets up focus traps on an element under a caller-chosen trap id, checks whether one is active,
 * and disposes it by that id.
 */
namespace SELVILOR.MuiBlazor;

public interface IFocusTrapService
{
    public ValueTask InitializeAsync(string trapId, string elementId, bool returnFocus = true);
    public ValueTask DisposeAsync(string trapId);
    public ValueTask<bool> IsActiveAsync(string trapId);
}
