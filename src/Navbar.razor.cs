/*
 * Builds the navbar's CSS class list from its parameters: a base class, any caller-supplied class,
 * a dense modifier and a position modifier.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public partial class Navbar : MuiComponentsBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool Dense { get; set; }
    [Parameter] public NavbarPosition Position { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-navbar")
                                            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                                            .AddClass("wf-mui-navbar-dense", Dense)
                                            .AddClass("wf-mui-navbar-" + Position.ToString().ToLower())
                                            .Build();
}
