using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Holds the fragment to show and the optional item the panel edits.
/// </summary>
public class SlidingPanelContent(RenderFragment content, object? currentItem)
{
    public RenderFragment Content { get; } = content;
    public object? CurrentItem { get; } = currentItem;

    /// <summary>
    /// Shown in the panel's title bar unless its Options hide it.
    /// </summary>
    public string? Title { get; init; }

    /// <summary>
    /// Shown below the content, for the panel's actions; no footer when null.
    /// </summary>
    public RenderFragment? Footer { get; init; }

    public SlidingPanelOptions Options { get; init; } = new();
}
