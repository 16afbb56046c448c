/*
 * Renders one table cell as th or td. It decides from an explicit Header flag or, failing that,
 * from the section value cascaded under "MaterialTableSection" by the head, body, footer and table
 * components. Header cells also carry a scope, derived the same way, and an aria-sort taken from
 * SortDirection. Both kinds get the alignment class, ColSpan and RowSpan.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TableCell : MuiComponentsBase
    {
        /// <summary>
        /// This is filled only by an ancestor that cascades a value with this exact name; with
        /// none, it keeps the enum's default value.
        /// </summary>
        [CascadingParameter(Name = "MaterialTableSection")]
        private TableSection Section {
            get;
            set;
        }

        [Parameter]
        public RenderFragment? ChildContent {
            get;
            set;
        }

        [Parameter]
        public bool? Header {
            get;
            set;
        }

        [Parameter]
        public string? Scope {
            get;
            set;
        }

        [Parameter]
        public TableCellAlign Align {
            get;
            set;
        }

        [Parameter]
        public int ColSpan { get; set; } = 1;

        [Parameter]
        public int RowSpan { get; set; } = 1;

        [Parameter]
        public TableSortDirection SortDirection {
            get;
            set;
        }

        /// <summary>
        /// An explicit Header wins either way: Header = false inside TableHead still yields td, and
        /// Header = true in a body row yields th.
        /// </summary>
        private bool IsHeader => Header ?? Section == TableSection.Head;

        /// <summary>
        /// Example: a Header = true cell in TableBody with no Scope gets scope="row"; the same cell
        /// in TableHead gets "col".
        /// </summary>
        private string HeaderScope =>
            Scope ?? (Section == TableSection.Head ? "col" : "row");

        /// <summary>
        /// Any other SortDirection maps to null, so the aria-sort attribute is left out.
        /// </summary>
        private string? AriaSort =>
            SortDirection switch {
                TableSortDirection.Ascending => "ascending",
                TableSortDirection.Descending => "descending",
                _ => null
            };

        private string ClassName =>
            ClassBuilder.Create("wf-mui-table-cell")
                .AddClass($"wf-mui-table-cell-{Align.ToString().ToLowerInvariant()}")
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (IsHeader) {
                __builder.OpenElement(0, "th");
                __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
                __builder.AddAttribute(2, "class", ClassName);
                __builder.AddAttribute(3, "style", Style);
                __builder.AddAttribute(4, "scope", HeaderScope);
                // ColSpan and RowSpan are always written, as 1 when not set.
                __builder.AddAttribute(5, "colspan", ColSpan);
                __builder.AddAttribute(6, "rowspan", RowSpan);
                __builder.AddAttribute(7, "aria-sort", AriaSort);
                __builder.AddContent(8, ChildContent);
                __builder.CloseElement();
            } else {
                __builder.OpenElement(9, "td");
                __builder.AddMultipleAttributes(10, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
                __builder.AddAttribute(11, "class", ClassName);
                __builder.AddAttribute(12, "style", Style);
                __builder.AddAttribute(13, "colspan", ColSpan);
                __builder.AddAttribute(14, "rowspan", RowSpan);
                __builder.AddContent(15, ChildContent);
                __builder.CloseElement();
            }
        }
    }
}
