/*
 * A dropdown menu whose open state is private and changes only through its open, close and toggle
 * methods, each of which rerenders and passes the new state to OpenChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public partial class SimpleMenu : MuiComponentsBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string Label { get; set; } = "Menu";
    [Parameter] public Size Size { get; set; } = Sizes.Medium;
    [Parameter] public MaterialSymbol Icon { get; set; }
    [Parameter] public MouseEvent ActivationEvent { get; set; }
    
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<bool> OpenChanged { get; set; }
    
    private bool Open { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-simple-menu")
                                            .AddClass("wf-mui-simple-menu-open", Open)
                                            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                                            .Build();

    private string MenuWrapper => ClassBuilder.Create("wf-mui-simple-menu-container")
                                              .Build();

    /// <summary>
    /// This method is public so that a holder of a reference can close the menu. It notifies
    /// OpenChanged even when the menu was already closed.
    /// </summary>
    public Task CloseMenuAsync()
    {
        Open = false;
        StateHasChanged();

        return OpenChanged.InvokeAsync(Open);
    }
    
    private Task OpenMenuAsync(EventArgs args, bool temporary = false)
    {
        // Opening does nothing when the menu is disabled or already open, so this path fires
        // OpenChanged only on a real transition.
        if (Disabled || Open)
            return Task.CompletedTask;

        Open = true;
        StateHasChanged();
        
        return OpenChanged.InvokeAsync(Open);
    }

    public Task ToggleMenuAsync(EventArgs args)
    {
        Console.WriteLine("Hi");
        if (Disabled)
            return Task.CompletedTask;
        
        // A disabled menu that is already open can't be closed by toggling, but CloseMenuAsync
        // still closes it.
        return Open
            ? CloseMenuAsync()
            : OpenMenuAsync(args);
    }
}
