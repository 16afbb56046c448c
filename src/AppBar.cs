using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class AppBar : MuiComponentsBase, IAsyncDisposable
{
    [Inject]
    IJSRuntime? JsRuntime { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public bool Bottom { get; set; }

    /// <summary>
    /// The reference is created on first use, so a bottom bar, which never registers, never gets
    /// one.
    /// </summary>
    private Lazy<DotNetObjectReference<AppBar>>? _lazyRef;

    private Lazy<DotNetObjectReference<AppBar>> LazyRef => _lazyRef ??= new(() => DotNetObjectReference.Create(this));

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Only the top bar is registered with the script scroll watcher; a bottom bar stays
            // fixed.
            if (!Bottom)
            {
                await JsRuntime!.InvokeVoidAsync("registerScrollWatcher", LazyRef.Value);
            }
        }
    }

    public async ValueTask DisposeAsync()
    {
        // Only the bar that registered the watcher holds a reference and disposes the watcher;
        // otherwise removing a bottom bar would remove the top bar's.
        if (_lazyRef is null)
        {
            return;
        }
        // The watcher goes before the handle it calls back through; a lost circuit has taken the
        // page's watcher with it.
        try
        {
            await JsRuntime!.InvokeVoidAsync("disposeScrollWatcher");
        }
        catch (JSDisconnectedException)
        {
        }
        _lazyRef.Value.Dispose();
    }

    string ClassName =>
    ClassBuilder.Create("wf-mui-appBar")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass("wf-mui-appBar-bottom", Bottom)
        .AddClass("wf-mui-appBar-top", !Bottom)
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Bottom)
        {
            builder.OpenElement(0, "footer");
            // Fixed ids mean at most one top and one bottom bar per page keep unique ids.
            builder.AddAttribute(1, "id", "appBar-bottom");
            builder.AddAttribute(2, "class", ClassName);
            builder.AddAttribute(3, "style", Style);
            builder.AddMultipleAttributes(4, UserAttributes);
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(6, "header");
        builder.AddAttribute(7, "id", "appBar-top");
        builder.AddAttribute(8, "class", ClassName);
        builder.AddAttribute(9, "style", Style);
        builder.AddMultipleAttributes(10, UserAttributes);
        builder.AddContent(11, ChildContent);
        builder.CloseElement();
    }
}
