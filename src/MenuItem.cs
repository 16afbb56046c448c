/*
 * Renders one menu entry, either as a focusable div with the menuitem role or, when Href is set,
 * as a NavLink, each showing an optional icon and the text. Clicks and Enter or Space keys both
 * reach Click, which ignores disabled items, runs OnClick only for items without Href, and then
 * asks the cascading SimpleMenu, if there is one, to close. After the first render the item
 * subscribes to NavigationManager location changes and unsubscribes in Dispose. Each change
 * recomputes whether the location matches Href, which sets the active class.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public class MenuItem : MuiComponentsBase, IDisposable
{
    /// <summary>
    /// Recomputed in NavManagerOnLocationChanged, and false until the first render has run it.
    /// </summary>
    bool _active;

    [Inject]
    NavigationManager NavManager {get; set;} = null!;

    /// <summary>
    /// Cascaded from an enclosing SimpleMenu; outside one it is null and clicks close nothing.
    /// </summary>
    [CascadingParameter]
    public SimpleMenu? Menu { get; set; }
    
    [Parameter]
    public string? Href { get; set; } = null;

    [Parameter, EditorRequired]
    public required string Text { get; set; }
    
    [Parameter]
    public bool Disabled { get; set; }
    
    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public MaterialSymbol? Icon { get; set; }
    
    [Parameter]
    public Size IconSize { get; set; }

    /// <summary>
    /// Disabled items lose the pointer class, and active comes from _active, so the div form can
    /// show it too.
    /// </summary>
    string ClassName => ClassBuilder.Create("wf-mui-menuitem align-items-center")
        .AddClass("pointer", !Disabled)
        .AddClass("active", _active)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    protected override void OnAfterRender(bool firstRender)
    {
        if (!firstRender)
        {
            return;
        }
        
        // Subscribing only on the first render attaches the handler once per instance, however
        // often the item re-renders; Dispose detaches it. The location it first renders on counts
        // too.
        NavManager.LocationChanged += NavManagerOnLocationChanged;
        NavManagerOnLocationChanged(this, new LocationChangedEventArgs(NavManager.Uri, false));
    }

    public void Dispose() => NavManager.LocationChanged -= NavManagerOnLocationChanged;
    
    private void NavManagerOnLocationChanged(object? sender, LocationChangedEventArgs e)
    {
        _active = Href != null && 
                  e.Location.Replace(NavManager.BaseUri, string.Empty).Contains(Href, StringComparison.OrdinalIgnoreCase);
        // Nothing else re-renders the item when the location changes.
        InvokeAsync(StateHasChanged);
    }
    
    async Task Click(MouseEventArgs args)
    {
        if (Disabled)
        {
            return;
        }
        // An item with Href navigates through its own link, once; OnClick is for the others.
        if (Href == null)
        {
            Console.WriteLine("Click");
            await OnClick.InvokeAsync(args);   
        }
        Menu?.CloseMenuAsync();
    }
    
    async Task HandleKeyDown(KeyboardEventArgs args)
    {
        if (Disabled)
        {
            return;
        }

        // Enter and Space act like a click, and every other key is ignored.
        switch (args.Key)
        {
            case "Enter":
            case " ":
                // OnClick then receives an empty MouseEventArgs instead of the key event.
                await Click(new MouseEventArgs());
                break;
        }
    }
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // A null, empty or whitespace Href takes the div form, and only a non-blank Href renders a
        // NavLink.
        if (string.IsNullOrWhiteSpace(Href))
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            __builder.AddAttribute(3, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            __builder.AddAttribute(4, "role", "menuitem");
            __builder.AddAttribute(5, "tabindex", "0");
            // Emits the string true or false.
            __builder.AddAttribute(6, "aria-disabled", Disabled.ToString().ToLowerInvariant());
            __builder.AddAttribute(7, "title", Text);
            if (Icon != null)
            {
                __builder.OpenComponent<Icon>(8);
                __builder.AddComponentParameter(9, "MaterialSymbol", Icon);
                __builder.AddComponentParameter(10, "Size", IconSize);
                __builder.CloseComponent();
            }
            __builder.OpenElement(11, "span");
            __builder.AddAttribute(12, "class", "text");
            __builder.AddContent(13, Text);
            __builder.CloseElement(); 
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenComponent<NavLink>(14);
            __builder.AddComponentParameter(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
            __builder.AddComponentParameter(16, "href", Href);
            __builder.AddComponentParameter(17, "class", ClassName);
            __builder.AddComponentParameter(18, "Match", NavLinkMatch.All);
            __builder.AddComponentParameter(19, "ActiveClass", "active");
            // UserAttributes are spread onto the NavLink only in this form; the div form does not
            // add them.
            __builder.AddMultipleAttributes(20, UserAttributes);
            // A disabled item keeps its link from navigating.
            __builder.AddEventPreventDefaultAttribute(28, "onclick", Disabled);
            // The icon and text go in as the NavLink's child content, matching the markup of the
            // div form.
            __builder.AddAttribute(21, "ChildContent", (RenderFragment)(__builder2 =>
            {
                if (Icon != null)
                {
                    __builder2.OpenComponent<Icon>(22);
                    __builder2.AddComponentParameter(23, "MaterialSymbol", Icon);
                    __builder2.AddComponentParameter(24, "Size", IconSize);
                    __builder2.CloseComponent();
                }

                __builder2.OpenElement(25, "span");
                __builder2.AddAttribute(26, "class", "text");
                __builder2.AddContent(27, Text);
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }
    }
}
