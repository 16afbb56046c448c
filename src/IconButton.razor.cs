/*
 * Renders a material symbol inside a plain button that forwards clicks to OnClick, with its size
 * and disabled state set as CSS classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class IconButton: MuiComponentsBase
    {
        [Parameter]
        [EditorRequired]
        public required MaterialSymbol MaterialSymbol { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnClick { get; set; }

        [Parameter]
        public string? AriaLabel { get; set; }

        [Parameter]
        public bool Disabled { get; set; }

        [Parameter]
        public Size Size { get; set; } = Sizes.Medium;

        /// <summary>
        /// The size class uses the string form of Size as it prints, without lowercasing it.
        /// </summary>
        private string Classname =>
            ClassBuilder.Create("wf-mui-icon pointer material-symbols-outlined")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .AddClass($"wf-mui-icon-{this.Size}")
                .AddClass("wf-mui-icon-disabled", Disabled)
                .Build();

        /// <summary>
        /// Calls OnClick only when a handler is bound; otherwise the click completes at once.
        /// </summary>
        private Task OnClickHandler()
        {
            if (OnClick.HasDelegate)
            {
                return OnClick.InvokeAsync();
            }

            return Task.CompletedTask;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "type", "button");
            __builder.AddAttribute(2, "class", Classname);
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
            // Stopping propagation keeps a click on the icon from also firing the onclick handlers
            // of enclosing elements, such as a clickable row or card.
            __builder.AddEventStopPropagationAttribute(4, "onclick", true);
            __builder.AddAttribute(5, "aria-label", AriaLabel);
            // The label also serves as a hover tooltip, and when AriaLabel is null Blazor leaves
            // out both attributes.
            __builder.AddAttribute(6, "title", AriaLabel);
            __builder.AddAttribute(7, "disabled", Disabled);
            __builder.AddContent(8, MaterialSymbol);
            __builder.CloseElement();
        }
    }
}
