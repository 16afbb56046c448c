/*
 * Wraps table content in a div that is announced as a group and reachable by keyboard through
 * tabindex 0, with a computed class and Style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TableContainer : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-container")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // role and tabindex are written before the splatted attributes, so a caller can
            // replace them. class and style, written after, override any caller entries.
            __builder.AddAttribute(1, "role", "group");
            __builder.AddAttribute(2, "tabindex", "0");
            __builder.AddMultipleAttributes(3, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(4, "class", ClassName);
            __builder.AddAttribute(5, "style", Style);
            __builder.AddContent(6, ChildContent);
            __builder.CloseElement();
        }
    }
}
