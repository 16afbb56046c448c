using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public partial class Tabs : MuiComponentsBase
{
    private ElementReference _element;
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
    /// </summary>
    internal void RemovePanel(TabPanel? panel)
    {
        if (panel is null)
            return;

        var index = Panels.IndexOf(panel);
        if (index < 0)
            return;

        Panels.RemoveAt(index);

        // With no panels left the index resets to 0 so a later first panel becomes active.
        if (Panels.Count == 0)
        {
            _activePanelIndex = 0;
            _activePanel = null;
        }
        else if (_activePanelIndex >= Panels.Count)
        {
            _activePanelIndex = Math.Max(0, Panels.Count - 1);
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

    private void OnKeydown(KeyboardEventArgs e, TabPanel panel)
    {
        if (Panels.Count == 0)
            return;

        var currentIndex = Panels.IndexOf(panel);
        if (currentIndex < 0)
            return;

        // Arrow, Home and End keys move the active tab even onto disabled panels; only Enter and
        // Space go through SelectTab's disabled check.
        switch (e.Key?.ToLowerInvariant())
        {
            case "arrowright":
            case "right":
                // Wraps around: with 3 panels, right from index 2 goes to 0.
                currentIndex = (currentIndex + 1) % Panels.Count;
                _activePanelIndex = currentIndex;
                ReRender();
                break;

            case "arrowleft":
            case "left":
                // Adding Count keeps the left step non-negative: left from 0 with 3 panels gives
                // 2.
                currentIndex = (currentIndex - 1 + Panels.Count) % Panels.Count;
                _activePanelIndex = currentIndex;
                ReRender();
                break;

            case "home":
                _activePanelIndex = 0;
                ReRender();
                break;

            case "end":
                _activePanelIndex = Math.Max(0, Panels.Count - 1);
                ReRender();
                break;

            case "enter":
            case " ":
                SelectTab(panel);
                break;
        }
    }
}
