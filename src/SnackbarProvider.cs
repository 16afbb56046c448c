/*
 * Renders the service's shown snackbars as SnackbarElement children inside a container placed by
 * the configuration's position class. It re-renders whenever the service reports a change.
 * Subscribing in OnInitialized and unsubscribing in Dispose pair up, so a disposed provider stops
 * receiving updates.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class SnackbarProvider : MuiComponentsBase, IDisposable
{
    [Inject]
    private ISnackbarService SnackbarService { get; set; } = null!;

    /// <summary>
    /// With NewestOnTop, the shown list is walked from its end instead of its start. The list
    /// itself is left unchanged.
    /// </summary>
    private IEnumerable<Snackbar> Snackbar => SnackbarService.Configuration.NewestOnTop 
        ? Enumerable.Reverse(SnackbarService.ShownSnackbars) 
        : SnackbarService.ShownSnackbars;
    
    private string ClassName => ClassBuilder.Create("wf-mui-snackbar-container")
        .AddClass(Class, !string.IsNullOrEmpty(Class))
        .AddClass(SnackbarService.Configuration.PositionClass)
        .Build();

    protected override void OnInitialized()
    {
        SnackbarService.OnSnackbarsUpdated += OnSnackbarsUpdated;
    }

    /// <summary>
    /// InvokeAsync moves the re-render onto the renderer's context, whichever thread raised the
    /// event.
    /// </summary>
    private async void OnSnackbarsUpdated()
    {
        await InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        SnackbarService.OnSnackbarsUpdated -= OnSnackbarsUpdated;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        foreach (var snackbar in Snackbar)
        {
            __builder.OpenComponent<SnackbarElement>(4);
            __builder.AddComponentParameter(5, "Snackbar", snackbar);
            // Keying by Snackbar.Key keeps each SnackbarElement, with its timer and visible state,
            // tied to its own snackbar as others are added or removed. Without the key, elements
            // would be reused by position.
            __builder.SetKey(snackbar.Key);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
