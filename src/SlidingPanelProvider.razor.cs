/*
 * Keeps a stack of sliding panels that open and close through events from the panel service, and
 * shows the drawer while the stack holds any panel. The top panel's options turn the current
 * browser width into a panel width, which is worked out again when a panel opens or closes and
 * when the window width changes. Save and StopLoading events switch a loading flag. Handlers are
 * called from service events, so each re-render goes through InvokeAsync.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class SlidingPanelProvider : MuiComponentsBase, IDisposable
{
    [Inject]
    private ISlidingPanelService SlidingPanelService { get; set; }
    [Inject]
    private IWindowResizeService WindowResizeService { get; set; }

    private bool _isLoading;

    private bool IsOpen => _panels.Count != 0;
    private SlidingPanelOptions Options { get; set; }

    /// <summary>
    /// Open panels in opening order; the last item is the one on top.
    /// </summary>
    private readonly List<SlidingPanelContent> _panels = [];

    private int _browserViewPortWidth;
    private SlidingPanelWidth _panelWidth;

    protected override async Task OnInitializedAsync()
    {
        SlidingPanelService.Save += StartLoading;
        SlidingPanelService.StopLoading += StopLoading;
        SlidingPanelService.Close += ClosePanel;
        SlidingPanelService.Open += AddPanel;
        
        await WindowResizeService.AddResizeListener();
        
        WindowResizeService.OnWindowWidthChange += OnBreakpointChange;
    }
    
    
    private async void StopLoading(object? sender, EventArgs e)
    {
        _isLoading = false;
        await InvokeAsync(StateHasChanged);
    }

    private async void StartLoading(object? sender, object e)
    {
        _isLoading = true;
        await InvokeAsync(StateHasChanged);
    }

    private async void OnBreakpointChange(object? sender, int width)
    {
        if (Options == null)
        {
            return;
        }
        
        var browserViewPortWidth = await WindowResizeService.GetCurrentWindowWidth();
        // The last panel can close while the width is read, and then there is nothing to size.
        if (Options == null)
        {
            return;
        }

        // The top panel's options map the browser width read just above to a panel width.
        _panelWidth = Options.GetOption(browserViewPortWidth);
        await InvokeAsync(StateHasChanged);
    }
    
    private async void AddPanel(object? sender, SlidingPanelContent content)
    {
        // Set before sizing, so OnBreakpointChange does not return early for the first panel.
        Options = content.Options;
        _browserViewPortWidth = await WindowResizeService.GetCurrentWindowWidth();

        // Not awaited, so the panel can be added and rendered before its width is set.
        OnBreakpointChange(null, _browserViewPortWidth);

        _panels.Add(content);
        await InvokeAsync(StateHasChanged);
    }


    private void ClosePanel(object? sender, EventArgs args)
    {
        // The loading flag is cleared on every close, including one with no panels open.
        _isLoading = false;
        
        if (_panels.Count == 0)
        {
            return;
        }

        // Only the top panel closes; the panels below it stay open.
        _panels.RemoveAt(_panels.Count - 1);
        
        // The drawer takes the settings of the panel now on top, and its width for the current
        // window width. With none left, Options is null, so resize events skip sizing.
        Options = _panels.Any() ? _panels.Last().Options : null;
        OnBreakpointChange(null, _browserViewPortWidth);

        InvokeAsync(StateHasChanged);
    }
    
    public void Dispose()
    {
        // Detaches every handler attached in OnInitializedAsync, so the services stop calling into
        // this component.
        SlidingPanelService.Close -= ClosePanel;
        SlidingPanelService.Open -= AddPanel;
        SlidingPanelService.Save -= StartLoading;
        SlidingPanelService.StopLoading -= StopLoading;
        WindowResizeService.OnWindowWidthChange -= OnBreakpointChange;
        
        GC.SuppressFinalize(this);
    }
}
