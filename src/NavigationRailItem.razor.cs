/*
 * A navigation rail entry with a label, optional icons, a link and a disabled flag. Selecting it
 * raises SelectedChanged with true, and the parent sets Selected.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class NavigationRailItem : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? Icon { get; set; }

    [Parameter]
    public RenderFragment? SelectedIcon { get; set; }

    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public string? Href { get; set; }

    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public EventCallback<bool> SelectedChanged { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    private string ClassName
    {
        get
        {
            // The selected class is added only while Selected is true, and a blank Class is
            // skipped.
            return ClassBuilder.Create("wf-mui-navigation-rail-item")
                               .AddClass("wf-mui-navigation-rail-item-selected", Selected)
                               .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                               .Build();
        }
    }

    private Task SelectAsync()
    {
        // A disabled or already selected item raises nothing, so SelectedChanged only ever reports
        // true.
        if (Disabled || Selected)
            return Task.CompletedTask;

        return SelectedChanged.InvokeAsync(true);
    }
}
