/*
 * Renders a div for card-like content whose class joins the wf-mui-paper base, an optional border,
 * an elevation class built from Elevation, and any Class, around the child content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// SELVILOR.MuiBlazor card
    /// </summary>
    public class Paper : MuiComponentsBase
    {
        /// <summary>
        /// The component children
        /// </summary>
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// Whether to have a border or not
        /// </summary>
        [Parameter]
        public bool Bordered { get; set; }

        /// <summary>
        /// The elevation
        /// </summary>
        [Parameter]
        public int Elevation { get; set; } = 1;

        /// <summary>
        /// Elevation is interpolated unchecked, so the default 1 gives "elevation-1", 0 gives
        /// "elevation-0", and any int yields a class.
        /// </summary>
        private string ClassName => ClassBuilder.Create("wf-mui-paper")
            .AddClass("border", Bordered)
            .AddClass($"elevation-{Elevation}")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.AddAttribute(2, "style", Style);
            // Added after class and style, so class or style keys in UserAttributes take
            // precedence over the built values.
            __builder.AddMultipleAttributes(3, UserAttributes);
            __builder.AddContent(4, ChildContent);
            __builder.CloseElement();
        }
    }
}
