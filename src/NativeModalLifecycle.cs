/*
 * Keeps a browser modal element in step with a desired open or closed state, calling
 * wfMuiShowModal and wfMuiCloseModal through JS interop. Callers record their intent with
 * SetDesiredState and then call SynchronizeAsync. SynchronizeAsync runs one call at a time behind
 * a semaphore and closes or opens the element until the started state matches that intent. A
 * version counter goes up whenever the desired state flips, so a modal opened under an older
 * version is closed and reopened.
 */
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

internal sealed class NativeModalLifecycle : IAsyncDisposable
{
    private readonly IJSRuntime _jsRuntime;
    private readonly string _elementId;
    private readonly SemaphoreSlim _gate;

    private bool _desiredOpen;
    private bool _returnFocus;
    private bool _disposed;
    private bool _started;
    /// <summary>
    /// Incremented on each flip of the desired state and on disposal; _startedVersion holds its
    /// value from when the modal was last opened.
    /// </summary>
    private long _version;
    private long _startedVersion;

    public NativeModalLifecycle(
        IJSRuntime jsRuntime,
        string elementId)
    {
        _jsRuntime = jsRuntime;
        _elementId = elementId;
        _gate = new SemaphoreSlim(1, 1);
        _returnFocus = true;
    }

    public void SetDesiredState(
        bool open,
        bool returnFocus = true)
    {
        if (_disposed)
        {
            return;
        }

        // Only a real flip bumps the version, so repeating the same state leaves an open modal
        // alone. For example, if a modal is opened at version 0 and then closed and opened again
        // before syncing, the version becomes 2 and the next sync closes it and reopens it.
        if (_desiredOpen != open)
        {
            _version++;
        }

        _desiredOpen = open;
        _returnFocus = returnFocus;
    }

    public async Task SynchronizeAsync()
    {
        await _gate.WaitAsync();

        try
        {
            while (true)
            {
                // Closes first when disposed, when no longer wanted, or when the modal was opened
                // under an older version.
                if (_started &&
                    (_disposed || !_desiredOpen || _startedVersion != _version))
                {
                    await CloseStartedAsync();
                }

                if (_disposed || !_desiredOpen || _started)
                {
                    return;
                }

                // Marked as started before the call, so a show that fails still leads to a close
                // in the catch below.
                _started = true;
                _startedVersion = _version;

                try
                {
                    await _jsRuntime.InvokeVoidAsync(
                        "wfMuiShowModal",
                        _elementId);
                }
                catch (JSDisconnectedException)
                {
                    // The JS side is disconnected, so no close is attempted and only the flag is
                    // reset.
                    _started = false;
                    return;
                }
                catch
                {
                    // Any other failure closes the partly opened modal and rethrows; the finally
                    // block still releases the gate.
                    await CloseStartedAsync();
                    throw;
                }
            }
        }
        finally
        {
            _gate.Release();
        }
    }

    private async Task CloseStartedAsync()
    {
        try
        {
            await _jsRuntime.InvokeVoidAsync(
                "wfMuiCloseModal",
                _elementId,
                _returnFocus);
        }
        catch (JSDisconnectedException)
        {
        }
        finally
        {
            // Reset even when the close call fails, so a later sync can open the modal again.
            _started = false;
        }
    }

    public async ValueTask DisposeAsync()
    {
        _disposed = true;
        _desiredOpen = false;
        // The bump marks any open modal as stale; because _disposed is set, the sync closes it and
        // never reopens it.
        _version++;

        await SynchronizeAsync();
    }
}
