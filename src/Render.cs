using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
///     Allows to send a state has changed event from outside the component.
///     <example>
///         <code>
/// @inherits ParentComponent
/// 
/// &lt;Render @ref="StateHasChangedRef"&gt;
///     &lt;!-- Component content here --&gt;
/// &lt;/Render&gt;
/// 
/// @code {
///     private IStateHasChanged? StateHasChangedRef;
///     
///     private void TriggerRender()
///     {
///         StateHasChangedRef?.StateHasChanged();
///     }
/// }
/// </code>
///     </example>
/// </summary>
public class Render : ComponentBase, IStateHasChanged
{
    [Parameter]
    public RenderFragment ChildContent { get; set; } = null!;
    
    /// <summary>
    /// This exposes the protected StateHasChanged to holders of IStateHasChanged. It does not go
    /// through InvokeAsync, so callers must already be on the component's dispatcher.
    /// </summary>
    void IStateHasChanged.StateHasChanged()
    {
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.AddContent(0, ChildContent);
    }
}
