/*
 * Read side of a popover as the service tracks it: its identity, connected and detached flags,
 * styling, content visibility, activation time, attributes and the fragment to render.
 * ElementReference is the only settable member.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public interface IPopoverHolder
{
    public Guid Id { get; }
    bool IsConnected { get; }
    bool IsDetached { get; }
    string Class { get; }
    string Style { get; }
    public object? Tag { get; }
    public bool ShowContent { get; }
    public DateTime? ActivationDate { get; }
    public Dictionary<string, object> UserAttributes { get; }

    public Render? ElementReference { get; set; }
    RenderFragment Fragment { get; }
}
