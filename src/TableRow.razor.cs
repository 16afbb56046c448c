/*
 * Renders a tr with caller attributes, Style, and a class that adds hover and selected modifiers
 * when those flags are true. It cascades nothing, so cells inside keep the section supplied by the
 * enclosing head, body or footer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TableRow : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        [Parameter]
        public bool Hover {
            get;
            set;
        }

        [Parameter]
        public bool Selected {
            get;
            set;
        }

        /// <summary>
        /// Caller Class is appended after the modifiers and skipped when whitespace-only, so Hover
        /// alone gives just the base and hover classes.
        /// </summary>
        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-row")
                .AddClass("wf-mui-table-row-hover", Hover)
                .AddClass("wf-mui-table-row-selected", Selected)
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "tr");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);
            __builder.AddContent(4, ChildContent);
            __builder.CloseElement();
        }
    }
}
