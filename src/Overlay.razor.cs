using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// Overlay component displays a dimmed overlay behind a component, enabling user to focus on a component
    /// </summary>
    public class Overlay : MuiComponentsBase
    {
        /// <summary>
        /// Backdrop parameter specifies whether the overlay should have a backdrop
        /// </summary>
        [Parameter]
        public bool Backdrop { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnClick { get; set; }

        private string ClassName =>
                ClassBuilder.Create("wf-mui-overlay")
                .AddClass("wf-mui-overlay-backdrop", Backdrop)
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.AddAttribute(2, "style", Style);
            __builder.AddMultipleAttributes(3, UserAttributes);
            // The click handler is attached whether or not OnClick is bound; with no delegate the
            // click does nothing.
            __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
            // Clicks inside the child content bubble up to this div and also raise OnClick.
            __builder.AddContent(5, ChildContent);
            __builder.CloseElement();
        }
    }
}
