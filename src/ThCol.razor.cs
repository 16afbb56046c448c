/*
 * A table header cell that can sort the cascading Table by its OrderBy key.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class ThCol : MuiComponentsBase
{
    [CascadingParameter(Name = nameof(Table)), System.Diagnostics.CodeAnalysis.AllowNull]
    private TableBase Table { get; set; } = default!;

    [Parameter] public RenderFragment? ChildContent { get; set; }

    [Parameter] public int ColSpan { get; set; } = 1;

    [Parameter] public string? OrderBy { get; set; }

    private void SortTable()
    {
        if (Table is null || OrderBy is null)
            return;
        // The same key flips the direction, and a new key starts ascending. The table then fetches
        // again.
        Table.Filter?.ChangeSorting(OrderBy);
        InvokeAsync(Table.FetchData);
    }
}
