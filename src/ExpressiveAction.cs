using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// One action of a FabMenu, SplitButton or Toolbar. Immutable, so a list of actions can be handed
/// to a component as a parameter without the component's state changing under it.
/// </summary>
/// <param name="Label">The visible text, which also names the action for assistive technology.</param>
/// <param name="OnClick">Runs when the action is activated.</param>
/// <param name="Icon">Drawn before the label inside an aria-hidden span, since Label already names it.</param>
/// <param name="Disabled">A disabled action is skipped by the keyboard and never runs.</param>
public sealed record ExpressiveAction(
    string Label,
    EventCallback OnClick = default,
    RenderFragment? Icon = null,
    bool Disabled = false);
