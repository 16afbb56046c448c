/*
 * Renders a tfoot with caller attributes, a class and Style, and cascades the Footer section under
 * "MaterialTableSection" to its content. TableCell children therefore render as td unless Header
 * is set, and header cells among them default to scope="row".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TableFooter : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-footer")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "tfoot");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);

            // This nearer cascading value overrides the Body value from an enclosing MaterialTable
            // for everything inside the footer. IsFixed marks it as constant, so descendants are
            // not subscribed to changes.
            __builder.OpenComponent<CascadingValue<TableSection>>(4);
            __builder.AddComponentParameter(5, "Value", TableSection.Footer);
            __builder.AddComponentParameter(6, "Name", "MaterialTableSection");
            __builder.AddComponentParameter(7, "IsFixed", true);
            __builder.AddComponentParameter(8, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(9, ChildContent);
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
