using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Holds the fragment to show and the optional item the panel edits.
/// </summary>
public class SlidingPanelContent(RenderFragment content, object? currentItem)
{
    public RenderFragment Content { get; } = content;
    public object? CurrentItem { get; } = currentItem;
}
