/*
 * A table data cell with child content and a column span of 1 by default.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class TdCol : MuiComponentsBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    [Parameter] public int ColSpan { get; set; } = 1;
}
