/*
 * Renders one of two fragments, chosen by calling Condition each time the render tree is built.
 * The different sequence numbers, 0 and 1, let the renderer tell the two branches apart when the
 * condition changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class IfElse : ComponentBase
{
    [Parameter]
    public required RenderFragment IfContent { get; set; }
    
    [Parameter]
    public required RenderFragment ElseContent { get; set; }
    
    [Parameter]
    public required Func<bool> Condition { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Condition.Invoke())
        {
            __builder.AddContent(0, IfContent);
        }
        else
        {
            __builder.AddContent(1, ElseContent);
        }
    }
}
