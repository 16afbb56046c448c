/*
 * A collapsible side menu that closes itself when the window width falls in the extra-small range
 * and reports the width it occupies to any cascading FluidContainer or Container. After the first
 * render it subscribes to the resize service and applies the current width once. Later resizes and
 * the toggle both end in ReportWidth, and disposal unsubscribes.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class SideMenu : MuiComponentsBase, IAsyncDisposable
{
    [Inject] private IWindowResizeService WindowResizeService { get; set; }
    [CascadingParameter] private FluidContainer FluidContainer { get; set; }
    [CascadingParameter] private Container Container { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    [Parameter]
    public bool Closable { get; set; } = true;

    [Parameter]
    public int Width { get; set; } = 150;

    private string ClassName => ClassBuilder.Create("wf-mui-side-menu")
                                            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                                            .AddClass("wf-mui-side-menu-closed", Closable && _closed)
                                            .Build();

    private string WrapperStyles => StyleBuilder.Create($"--menu-width:{Width}px;")
                                                .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
                                                .Build();

    private bool _closed;

    private void ToggleSideMenu()
    {
        _closed = !_closed;
        ReportWidth();
    }
    
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Registration runs only once, because repeating it on every render would stack duplicate
        // handlers.
        if (!firstRender)
            return;

        await WindowResizeService.AddResizeListener();
        WindowResizeService.OnWindowWidthChange += OnWindowWidthChange;
        
        var width = await WindowResizeService.GetCurrentWindowWidth();

        // Applying the current width right away sets the initial closed state without waiting for
        // a resize event.
        OnWindowWidthChange(null, width);
    }

    /// <summary>
    /// Parent containers learn the width the menu takes, its 48px strip when closed, on each open
    /// or close so they can offset their content; each one is rerendered, since the value is set
    /// after they have already rendered.
    /// </summary>
    private void ReportWidth()
    {
        var width = Closable && _closed ? 48 : Width;

        if (FluidContainer is not null)
        {
            FluidContainer.MenuWidth = width;
            FluidContainer.Rerender();
        }

        if (Container is not null)
        {
            Container.MenuWidth = width;
            Container.Rerender();
        }
    }

    private async void OnWindowWidthChange(object sender, int width)
    {
        // Every resize overwrites the state and discards a manual toggle: inside the Xs range the
        // menu closes, and outside it the menu opens.
        _closed = width >= ViewPortSizes.Xs.Minimum && width <= ViewPortSizes.Xs.Maximum;
        ReportWidth();

        // The resize service raises this event, not a UI event, so the rerender is dispatched
        // through InvokeAsync.
        await InvokeAsync(StateHasChanged);
    }

    public async ValueTask DisposeAsync()
    {
        WindowResizeService.OnWindowWidthChange -= OnWindowWidthChange;
        await WindowResizeService.RemoveResizeListener();
    }
}
