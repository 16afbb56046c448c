/*
 * Renders a single img element with the given source, size, alt text and CSS classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor
{
    public class Image: MuiComponentsBase
    {
        [Parameter]
        [EditorRequired]
        public required string Src { get; set; }

        /// <summary>
        /// Width and Height are strings passed straight into the width and height attributes, and
        /// both default to auto.
        /// </summary>
        [Parameter]
        public string Width { get; set; } = "auto";

        [Parameter]
        public string Height { get; set; } = "auto";

        /// <summary>
        /// An empty Alt still renders alt with no text, which marks the image as decorative for
        /// screen readers.
        /// </summary>
        [Parameter]
        public string Alt { get; set; } = string.Empty;

        private string ClassName => ClassBuilder.Create("wf-mui-image")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "img");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.AddAttribute(2, "src", Src);
            __builder.AddAttribute(3, "width", Width);
            __builder.AddAttribute(4, "height", Height);
            __builder.AddAttribute(5, "alt", Alt);
            __builder.CloseElement();
        }
    }
}
