/*
 * Forwards focus-trap calls to three JavaScript functions, and each trap is named by a
 * caller-chosen id. When a module reference is passed to the constructor, every call goes to that
 * module; otherwise the same function names are invoked on the JS runtime. Initialization, the
 * activity check and disposal are linked only by the trapId string.
 */
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public sealed class FocusTrapService : IFocusTrapService
{
    private readonly IJSRuntime? _jsRuntime;
    private readonly IJSObjectReference? _module;

    public FocusTrapService(
        IJSRuntime jsRuntime,
        IJSObjectReference? module = null)
    {
        _jsRuntime = jsRuntime;
        _module = module;
    }

    public async ValueTask InitializeAsync(
        string trapId,
        string elementId,
        bool returnFocus = true)
    {
        // The module takes precedence, and the runtime is used only when no module was supplied.
        if (_module is not null)
        {
            await _module.InvokeVoidAsync(
                "initializeFocusTrap",
                trapId,
                elementId,
                returnFocus);
        }
        else
        {
            // The null-forgiving operator relies on the constructor's jsRuntime argument, which is
            // declared non-nullable.
            await _jsRuntime!.InvokeVoidAsync(
                "initializeFocusTrap",
                trapId,
                elementId,
                returnFocus);
        }
    }

    public async ValueTask DisposeAsync(string trapId)
    {
        if (_module is not null)
        {
            await _module.InvokeVoidAsync(
                "disposeFocusTrap",
                trapId);
        }
        else
        {
            await _jsRuntime!.InvokeVoidAsync(
                "disposeFocusTrap",
                trapId);
        }
    }

    /// <summary>
    /// Returns the JavaScript answer for whether the trap with this id is active.
    /// </summary>
    public async ValueTask<bool> IsActiveAsync(string trapId)
    {
        if (_module is not null)
        {
            return await _module.InvokeAsync<bool>(
                "isFocusTrapActive",
                trapId);
        }

        return await _jsRuntime!.InvokeAsync<bool>(
            "isFocusTrapActive",
            trapId);
    }
}
