/*
 * Renders a sortable column header label whose classes reflect the current direction, and which
 * asks the parent for a new direction when activated.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public partial class TableSortLabel : MuiComponentsBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public TableSortDirection Direction { get; set; }
    [Parameter] public EventCallback<TableSortDirection> DirectionChanged { get; set; }
    [Parameter] public bool Disabled { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-table-sort-label")
                                            .AddClass("wf-mui-table-sort-label-active", Direction != TableSortDirection.None)
                                            .AddClass("wf-mui-table-sort-label-descending", Direction == TableSortDirection.Descending)
                                            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                                            .Build();

    /// <summary>
    /// Direction is not set here. The next value only goes out through DirectionChanged, so the
    /// parent must update the bound value. The cycle never returns to None: Ascending goes to
    /// Descending, and both Descending and None go to Ascending.
    /// </summary>
    private Task ChangeDirectionAsync()
        => Disabled
               ? Task.CompletedTask
               : DirectionChanged.InvokeAsync(Direction == TableSortDirection.Ascending ? TableSortDirection.Descending : TableSortDirection.Ascending);
}
