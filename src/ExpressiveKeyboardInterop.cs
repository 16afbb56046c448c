/*
 * Loads a JavaScript keyboard module on demand, attaches it to one element, and detaches and
 * releases it when disposed. Attach, cleanup and dispose each run at most once: the first call
 * stores its task in a field, and later calls get that same task back. Disposal waits for any
 * attach still in progress before cleaning up, so the module is never released while it is being
 * attached. After a lost JavaScript connection, the object marks itself disposed and stops calling
 * into JavaScript.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

// Loaded only by components that opt into roving focus. The module is imported lazily.
internal sealed class ExpressiveKeyboardInterop(IJSRuntime js) : IAsyncDisposable
{
    private IJSObjectReference? _module;
    private ElementReference _element;
    private Task? _pendingAttach;
    private Task? _disposeTask;
    private Task? _cleanupTask;
    private bool _disposed;
    private bool _attachStarted;

    internal Task AttachAsync(
        ElementReference element,
        DotNetObjectReference<FabMenu>? receiver = null)
    {
        if (_disposed)
        {
            return Task.CompletedTask;
        }

        // Only the first element and receiver are used. A second call gets the first attach task
        // back, even if it passes a different element.
        return _pendingAttach ??= AttachCoreAsync(element, receiver);
    }

    private async Task AttachCoreAsync(
        ElementReference element,
        DotNetObjectReference<FabMenu>? receiver)
    {
        _element = element;
        try
        {
            _module = await js.InvokeAsync<IJSObjectReference>(
                "import",
                "./_content/SELVILOR.MuiBlazor/js/ExpressiveKeyboard.js");
            // Disposal may have happened while the import was awaited; in that case the module is
            // kept only so cleanup can release it.
            if (_disposed || _module is null)
            {
                return;
            }

            // Set before the call so that cleanup sends "detach" even if "attach" fails partway
            // through.
            _attachStarted = true;
            await _module.InvokeVoidAsync("attach", element, receiver);
        }
        catch (JSDisconnectedException)
        {
            // The connection is gone, so further calls would fail; the error is swallowed, and the
            // module reference is dropped without running any script.
            _disposed = true;
            await CleanupAsync();
        }
        catch
        {
            await CleanupAsync();
            // Other failures propagate through the stored attach task, and a later
            // DisposeCoreAsync rethrows them after running its cleanup.
            throw;
        }
    }

    /// <summary>
    /// Gives false before the module has loaded or after disposal, because the &amp;&amp;
    /// short-circuits and no script call is made.
    /// </summary>
    internal async ValueTask<bool> IsRightToLeftAsync() =>
        !_disposed
            && _module is not null
            && await _module.InvokeAsync<bool>("isRtl", _element);

    public ValueTask DisposeAsync()
    {
        _disposed = true;
        // The flag is set first, so an attach still waiting on the import returns instead of
        // attaching.
        return new ValueTask(_disposeTask ??= DisposeCoreAsync());
    }

    private async Task DisposeCoreAsync()
    {
        try
        {
            if (_pendingAttach is not null)
            {
                await _pendingAttach;
            }
        }
        finally
        {
            await CleanupAsync();
        }
    }

    private Task CleanupAsync() => _cleanupTask ??= CleanupCoreAsync();

    private async Task CleanupCoreAsync()
    {
        // The field is cleared before any await, so IsRightToLeftAsync stops using the module
        // while detach and dispose are still running.
        var module = _module;
        _module = null;
        if (module is null)
        {
            return;
        }

        try
        {
            if (_attachStarted)
            {
                await module.InvokeVoidAsync("detach", _element);
            }
        }
        catch (JSDisconnectedException)
        {
        }
        finally
        {
            try
            {
                await module.DisposeAsync();
            }
            catch (JSDisconnectedException)
            {
                // The JavaScript object has already been released.
            }
        }
    }
}
