/*
 * Renders a thead and cascades the Head section under "MaterialTableSection" to its content. This
 * makes TableCell children default to th with scope="col" unless they set Header or Scope
 * themselves.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TableHead : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-head")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "thead");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);

            // Being nearer than MaterialTable's Body value, this one takes precedence for cells
            // inside the head. The name must match TableCell's cascading parameter, and IsFixed
            // suits a value that never changes.
            __builder.OpenComponent<CascadingValue<TableSection>>(4);
            __builder.AddComponentParameter(5, "Value", TableSection.Head);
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
