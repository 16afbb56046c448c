using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class ThemeManager : MuiComponentsBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
    [Parameter] public bool IsDarkMode { get; set; } = false;
    [Parameter] public EventCallback<bool> IsDarkModeChanged { get; set; }

    private Lazy<DotNetObjectReference<ThemeManager>>? lazyRef;

    /// <summary>
    /// Created on first use, so one reference is shared by registration and disposal.
    /// </summary>
    private Lazy<DotNetObjectReference<ThemeManager>> LazyRef
        => lazyRef ??= new(() => DotNetObjectReference.Create(this));

    public async ValueTask DisposeAsync()
    {
        // Only a manager that rendered interactively registered the watcher and holds the handle.
        // The watcher goes first, then the handle it calls back through; a lost circuit has taken
        // the page's watcher with it.
        if (lazyRef is not null)
        {
            try
            {
                await JsRuntime.InvokeVoidAsync("disposeWatcher");
            }
            catch (JSDisconnectedException)
            {
            }

            LazyRef.Value.Dispose();  // Дополнительно освободить .NET объект
        }

        GC.SuppressFinalize(this);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Reads the system preference once after the first render, since JS interop is not
            // available before then.
            var mode = await JsRuntime.InvokeAsync<bool>("darkModeChange");
            if (IsDarkMode != mode)
            {
                IsDarkMode = mode;
                Theme.SetLayoutMode(IsDarkMode);
                // Raised before re-rendering so a two-way bound parent sees the system value
                // rather than its own initial one.
                await IsDarkModeChanged.InvokeAsync(IsDarkMode);
                StateHasChanged();
            }
            // Registered only after the initial sync, so the watcher reports later changes rather
            // than the starting state.
            await JsRuntime.InvokeVoidAsync("registerWatcher", LazyRef.Value);
        }
    }

    [JSInvokable]
    public async Task PreferenceChanged(bool isDarkMode)
    {
        // Re-rendered here, so the emitted style follows even when no parent binds the mode.
        IsDarkMode = isDarkMode;
        Theme.SetLayoutMode(IsDarkMode);
        await IsDarkModeChanged.InvokeAsync(IsDarkMode);
        await InvokeAsync(StateHasChanged);
    }

    private RenderFragment BuildTheme() => fragmentBuilder =>
    {
        var style = ThemeStyleBuilder.BuildCss(Theme, IsDarkMode);
        fragmentBuilder.OpenElement(0, "style");
        fragmentBuilder.AddContent(1, style);
        fragmentBuilder.CloseElement();
    };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Places the generated style block in the page head instead of inline in the component.
        __builder.OpenComponent<HeadContent>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(2, BuildTheme());
        }
        ));
        __builder.CloseComponent();
    }
}
