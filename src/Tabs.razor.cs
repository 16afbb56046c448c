using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public partial class Tabs : MuiComponentsBase
{
    private ElementReference _element;
    private readonly Dictionary<TabPanel, ElementReference> _tabHeads = new();
    private int _activePanelIndex = 0;

    internal TabPanel? _activePanel;

    [Parameter] public RenderFragment? ChildContent { get; set; }

    public IList<TabPanel> Panels { get; set; } = new List<TabPanel>();

    /// <summary>
    /// Recomputes the active panel from the index, falling back to index 0 when it is out of range,
    /// and null when no panels exist.
    /// </summary>
    internal void ReRender()
    {
        if (Panels.Count == 0)
            _activePanel = null;
        else
        {
            if (_activePanelIndex < 0 || _activePanelIndex >= Panels.Count)
                _activePanelIndex = 0;
            _activePanel = Panels[_activePanelIndex];
        }

        // InvokeAsync lets this be called from child lifecycle methods and event handlers alike.
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Removes a panel and keeps the active views correct; used when a TabPanel disposes or is removed.
    /// A removal before the active tab moves its index down with it; removing the active tab makes
    /// the panel that takes its place (or the new last one) active, header and body alike.
    /// </summary>
    internal void RemovePanel(TabPanel? panel)
    {
        if (panel is null)
            return;

        var index = Panels.IndexOf(panel);
        if (index < 0)
            return;

        Panels.RemoveAt(index);
        _tabHeads.Remove(panel);

        // With no panels left the index resets to 0 so a later first panel becomes active.
        if (Panels.Count == 0)
        {
            _activePanelIndex = 0;
            _activePanel = null;
        }
        else
        {
            if (index < _activePanelIndex)
                _activePanelIndex--;
            else if (_activePanelIndex >= Panels.Count)
                _activePanelIndex = Panels.Count - 1;
            _activePanel = Panels[_activePanelIndex];
        }

        InvokeAsync(StateHasChanged);
    }

    private string ClassName
    {
        get
        {
            return ClassBuilder.Create("wf-mui-tabs")
                               .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                               .Build();
        }
    }

    private string GetTabBarStyle(TabPanel panel)
    {
        var index = Panels.IndexOf(panel);

        return ClassBuilder.Create("wf-mui-tab-head")
                           .AddClass("disabled", panel.IsDisabled)
                           .AddClass("active", index == _activePanelIndex)
                           .Build();
    }

    /// <summary>
    /// Disabled tabs ignore selection; an unknown panel falls back to the first tab.
    /// </summary>
    private void SelectTab(TabPanel panel)
    {
        if (panel.IsDisabled)
            return;
        _activePanelIndex = Panels.IndexOf(panel);

        if (_activePanelIndex < 0)
            _activePanelIndex = 0;

        ReRender();
    }

    private async Task OnKeydown(KeyboardEventArgs e, TabPanel panel)
    {
        if (Panels.Count == 0)
            return;

        var currentIndex = Panels.IndexOf(panel);
        if (currentIndex < 0)
            return;

        // Arrow, Home and End keys skip disabled panels, as a click and Enter do, and move focus
        // to the tab they make active.
        switch (e.Key?.ToLowerInvariant())
        {
            case "arrowright":
            case "right":
                // Wraps around: with 3 panels, right from index 2 goes to 0.
                await MoveToEnabledAsync(currentIndex, 1);
                break;

            case "arrowleft":
            case "left":
                // Left from 0 with 3 panels gives 2.
                await MoveToEnabledAsync(currentIndex, -1);
                break;

            case "home":
                await MoveToEnabledAsync(-1, 1);
                break;

            case "end":
                await MoveToEnabledAsync(Panels.Count, -1);
                break;

            case "enter":
            case " ":
                SelectTab(panel);
                break;
        }
    }

    /// <summary>
    /// Steps from the index in the direction given, wrapping, to the first panel that is not
    /// disabled; makes it active and focuses its tab, so the next key continues from there, as in
    /// a roving-tabindex tablist. Nothing moves when every panel is disabled.
    /// </summary>
    private async Task MoveToEnabledAsync(int from, int step)
    {
        for (var i = 1; i <= Panels.Count; i++)
        {
            var index = ((from + step * i) % Panels.Count + Panels.Count) % Panels.Count;
            if (Panels[index].IsDisabled)
                continue;

            _activePanelIndex = index;
            ReRender();
            await _tabHeads[Panels[index]].FocusAsync();
            return;
        }
    }
}
