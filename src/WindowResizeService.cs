using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class WindowResizeService : IWindowResizeService
{
    private IJSRuntime _jsRuntime;
    private int _listenerCount;
    private DotNetObjectReference<WindowResizeService>? _selfReference;
    public event EventHandler<int> OnWindowWidthChange;

    public WindowResizeService(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
    }

    /// <inheritdoc />
    public async Task AddResizeListener()
    {
        _listenerCount++;
        // Passes a reference to this instance so script can call ViewPortWidthChanged back; one
        // reference serves every add, and the last remove releases it.
        await _jsRuntime.InvokeVoidAsync("addResizeListener", _selfReference ??= DotNetObjectReference.Create(this));
    }

    /// <inheritdoc />
    public async Task<int> GetCurrentWindowWidth()
    {
        return await _jsRuntime.InvokeAsync<int>("getCurrentWindowWidth");
    }

    /// <inheritdoc />
    public async Task RemoveResizeListener()
    {
        // The script keeps one listener for the window, shared by every component that added it,
        // so only the last remove takes it away.
        if (--_listenerCount > 0)
        {
            return;
        }
        _listenerCount = 0;
        try
        {
            await _jsRuntime.InvokeVoidAsync("removeResizeListener");
        }
        catch (JSDisconnectedException)
        {
            // Components remove it as they are disposed, also after the circuit is lost; the page
            // has taken its listener with it then.
        }
        _selfReference?.Dispose();
        _selfReference = null;
    }


    private void PerformViewPortWidthChanged(int width)
    {
        // With no subscribers the reported width is simply dropped.
        OnWindowWidthChange?.Invoke(this, width);
    }

    /// <summary>
    /// Called from JavaScript by method name, so renaming this method breaks the resize callback.
    /// </summary>
    [JSInvokable]
    public void ViewPortWidthChanged(int width)
    {
        PerformViewPortWidthChanged(width);
    }
}
