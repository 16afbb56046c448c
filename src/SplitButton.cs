/*
 * Builds a split button from a ButtonGroup that holds a primary Button and a FabMenu of extra
 * actions. Primary clicks and menu open requests pass through guards that do nothing while
 * Disabled, then forward to OnClick or OpenChanged. Open is handed to the menu as given, and no
 * copy is kept here. The menu therefore gets a new Open value only after the parent updates this
 * parameter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public class SplitButton : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string Label { get; set; } = "Actions";

    [Parameter]
    public string MenuLabel { get; set; } = "More actions";

    [Parameter]
    public IReadOnlyList<ExpressiveAction> Items { get; set; } = [];

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-split-button")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class)).Build();

    /// <summary>
    /// Disabled is checked here as well as passed to the children, so neither callback reaches the
    /// parent while the split button is disabled.
    /// </summary>
    private Task ActivatePrimaryAsync(MouseEventArgs args) => Disabled ? Task.CompletedTask : OnClick.InvokeAsync(args);

    private Task RequestOpenAsync(bool value) => Disabled ? Task.CompletedTask : OpenChanged.InvokeAsync(value);

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<ButtonGroup>(0);
        // UserAttributes, the merged class and Style go to the ButtonGroup, not to either inner
        // button.
        __builder.AddComponentParameter(1, nameof(ButtonGroup.UserAttributes), UserAttributes);
        __builder.AddComponentParameter(2, nameof(ButtonGroup.Class), ClassName);
        __builder.AddComponentParameter(3, nameof(ButtonGroup.Style), Style);
        __builder.AddComponentParameter(4, nameof(ButtonGroup.Label), Label);
        __builder.AddComponentParameter(5, nameof(ButtonGroup.Disabled), Disabled);
        __builder.AddAttribute(6, nameof(ButtonGroup.ChildContent), (RenderFragment)(__builder2=>
        {
            __builder2.OpenComponent<Button>(7);
            __builder2.AddComponentParameter(8, nameof(Button.Disabled), Disabled);
            __builder2.AddComponentParameter(9, nameof(Button.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, ActivatePrimaryAsync));
            __builder2.AddAttribute(10, nameof(Button.ChildContent), (RenderFragment)(__builder3=>
            {
                // Label is both the group label and the primary button's text when no ChildContent
                // is given.
                if (ChildContent is null)
                {
                    __builder3.AddContent(11, Label);
                }
                else
                {
                    __builder3.AddContent(12, ChildContent);
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(13, "\n    ");
            __builder2.OpenComponent<FabMenu>(14);
            __builder2.AddComponentParameter(15, nameof(FabMenu.Class), "wf-mui-split-button-menu");
            __builder2.AddComponentParameter(16, nameof(FabMenu.Label), MenuLabel);
            __builder2.AddComponentParameter(17, nameof(FabMenu.Open), Open);
            // Routed through RequestOpenAsync rather than bound to the parent callback directly,
            // so the Disabled guard covers open and close requests alike.
            __builder2.AddComponentParameter(18, nameof(FabMenu.OpenChanged), EventCallback.Factory.Create<bool>(this, RequestOpenAsync));
            __builder2.AddComponentParameter(19, nameof(FabMenu.Disabled), Disabled);
            __builder2.AddComponentParameter(20, nameof(FabMenu.Items), Items);
            // The trigger shows only a down-arrow glyph, and MenuLabel is passed as the menu's
            // Label.
            __builder2.AddAttribute(21, nameof(FabMenu.TriggerContent), (RenderFragment)(__builder3=>__builder3.AddMarkupContent(22, "<span>▾</span>")));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
