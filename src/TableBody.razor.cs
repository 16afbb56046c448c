/*
 * Two table components share one pattern: each emits its element with splatted caller attributes,
 * a computed class and Style. Each then wraps ChildContent in a fixed cascading value named
 * "MaterialTableSection" set to Body, which TableCell reads to choose between th and td.
 * MaterialTable renders the table element, an optional caption and modifier classes for Dense and
 * StickyHeader; TableBody renders tbody. A TableHead or TableFooter nested inside supplies a
 * nearer value of the same name, which wins over the outer Body for its descendants.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class MaterialTable : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        [Parameter]
        public string? Caption {
            get;
            set;
        }

        [Parameter]
        public bool Dense {
            get;
            set;
        }

        [Parameter]
        public bool StickyHeader {
            get;
            set;
        }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-material-table")
                .AddClass("wf-mui-material-table-dense", Dense)
                .AddClass("wf-mui-material-table-sticky-header", StickyHeader)
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "table");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);

            // A null, empty or whitespace-only Caption renders no caption element at all.
            if (!string.IsNullOrWhiteSpace(Caption)) {
                __builder.OpenElement(4, "caption");
                __builder.AddContent(5, Caption);
                __builder.CloseElement();
            }

            // Cells placed directly inside the table, outside any section component, therefore see
            // Body and render as td unless Header is set.
            __builder.OpenComponent<CascadingValue<TableSection>>(6);
            __builder.AddComponentParameter(7, "Value", TableSection.Body);
            __builder.AddComponentParameter(8, "Name", "MaterialTableSection");
            // With IsFixed set, the renderer does not track descendants for changes to this value,
            // which here is a constant.
            __builder.AddComponentParameter(9, "IsFixed", true);
            __builder.AddComponentParameter(10, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(11, ChildContent);
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }

    public class TableBody : MuiComponentsBase
    {
        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-body")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "tbody");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);

            // This uses the same Body value and name as MaterialTable. The name must match the
            // CascadingParameter name in TableCell, or cells receive no section.
            __builder.OpenComponent<CascadingValue<TableSection>>(4);
            __builder.AddComponentParameter(5, "Value", TableSection.Body);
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
