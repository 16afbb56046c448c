/*
 * Renders an empty div with the flex-grow class, plus any Class, to take up free space in a flex
 * container.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// A component that auto-grows in size.
    /// </summary>
    public class Spacer : MuiComponentsBase
    {
        private string ClassName => ClassBuilder.Create("flex-grow")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Hidden from assistive technologies because it has no content.
            __builder.AddAttribute(1, "aria-hidden", "true");
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);
            __builder.AddMultipleAttributes(4, UserAttributes);
            __builder.CloseElement();
        }
    }
}
