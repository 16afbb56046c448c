using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// The service's copy of one Popover, which a PopoverProvider renders. One holder per popover Id;
/// the popover's values are copied in on create and on every update.
/// </summary>
public class PopoverHolder : IPopoverHolder
{
    public PopoverHolder(Guid id, DateTime createdAt)
    {
        Id = id;
        CreatedAt = createdAt;
    }

    public Guid Id { get; }

    /// <summary>
    /// When the holder was registered; MaxResponseTime counts from here.
    /// </summary>
    public DateTime CreatedAt { get; }

    public bool IsConnected { get; private set; }

    public bool IsDetached { get; private set; }

    public string Class { get; private set; } = string.Empty;

    public string Style { get; private set; } = string.Empty;

    public object? Tag { get; private set; }

    public bool ShowContent { get; private set; }

    /// <summary>
    /// When the popover was last opened; null while it is closed.
    /// </summary>
    public DateTime? ActivationDate { get; private set; }

    public Dictionary<string, object> UserAttributes { get; private set; } = new();

    public Render? ElementReference { get; set; }

    public RenderFragment Fragment { get; private set; } = _ => { };

    /// <summary>
    /// Copies the popover's current values. Opening stamps ActivationDate once, so it keeps the
    /// time the popover was shown while it stays open.
    /// </summary>
    internal void CopyFrom(IPopover popover, DateTime now)
    {
        Class = popover.PopoverClass;
        Style = popover.PopoverStyles;
        Tag = popover.Tag;
        UserAttributes = popover.UserAttributes;
        Fragment = popover.ChildContent ?? (_ => { });
        ActivationDate = popover.Open ? ActivationDate ?? now : null;
        ShowContent = popover.Open;
    }

    internal void MarkConnected() => IsConnected = true;

    internal void MarkDetached() => IsDetached = true;

    /// <summary>
    /// Re-renders just this holder's content through the Render the provider wrapped it in. The
    /// caller must be on the renderer's dispatcher.
    /// </summary>
    internal void Rerender() => ((IStateHasChanged?)ElementReference)?.StateHasChanged();
}
