using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class NavigationRail : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? Header { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public RenderFragment? Footer { get; set; }

    /// <summary>
    /// Accessible name for the navigation landmark (identifies the group of links for screen readers).
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Primary navigation";

    private string ClassName
    {
        get
        {
            return ClassBuilder.Create("wf-mui-navigation-rail")
                               .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                               .Build();
        }
    }
}
