/*
 * Renders every dialog the injected service currently lists, each inside a cascading
 * DialogReference so the dialog's content can close itself. It re-renders whenever the service
 * raises OnUpdated, from the subscription in OnInitialized until Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace SELVILOR.MuiBlazor;

public class DialogProvider : MuiComponentsBase, IDisposable
{
    [Inject] private IDialogService DialogService { get; set; } = default!;

    private string ClassName {
        get {
            return ClassBuilder.Create("wf-mui-dialog-container")
                .AddClass(Class, !string.IsNullOrEmpty(Class))
                .Build();
        }
    }
    
    
    protected override void OnInitialized()
    {
        DialogService.OnUpdated += OnUpdated;
    }

    /// <summary>
    /// The event may fire outside the renderer's context, so StateHasChanged is dispatched through
    /// InvokeAsync.
    /// </summary>
    private async void OnUpdated()
    {
        await InvokeAsync(StateHasChanged);
    }
    public void Dispose()
    {
        // Without this the service would keep calling back into a disposed component.
        DialogService.OnUpdated -= OnUpdated;
    }
    
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        foreach (var dialog in DialogService.Dialogs)
        {
            __builder.OpenComponent<CascadingValue<DialogReference>>(4);
            __builder.AddComponentParameter(5, "Value", dialog);
            __builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(7, dialog.Content);
            }));
            // Keying by the reference keeps each open dialog's component state when another dialog
            // is added or removed before it.
            __builder.SetKey(dialog);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }


}
