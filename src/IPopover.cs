/*
 * Describes one popover's content, classes, styles, open state and attributes, keyed by Id.
 * IPopoverService's create, update and destroy calls take instances of it.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public interface IPopover
{
    Guid Id { get; }
    string PopoverClass { get; }
    string PopoverStyles { get; }
    bool Open { get; set; }
    object? Tag { get; set; }
    Dictionary<string, object> UserAttributes { get; set; }
    RenderFragment? ChildContent { get; set; }
}
