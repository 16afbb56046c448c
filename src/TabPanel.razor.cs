/*
 * Renders one panel inside a cascading Tabs. After its first render it adds itself to Tabs.Panels
 * and has Tabs re-render. On dispose it calls Tabs.RemovePanel. Its tab and panel ids come from
 * one Guid, and it is marked active when the active panel of Tabs has that Guid.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class TabPanel : MuiComponentsBase, IDisposable
{
    /// <summary>
    /// TabId and PanelId both use this Guid, so a tab head and its panel get paired ids.
    /// </summary>
    private readonly Guid _panelId = Guid.NewGuid();
    private ElementReference _tabPanel;
    public bool _disabled;

    [CascadingParameter] public Tabs? Tabs { get; set; }

    [Parameter] public string? Title { get; set; }

    [Parameter] public RenderFragment? TitleContent { get; set; }

    [Parameter] public RenderFragment? ChildContent { get; set; }

    [Parameter] public bool Disabled { get; set; }

    internal bool IsDisabled => Disabled || _disabled;

    public string TabId => $"wf-tab-{_panelId}";

    public string PanelId => $"wf-tabpanel-{_panelId}";

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        if (!firstRender)
            return;

        if (Tabs is null)
            return;

        // The Contains check keeps Panels from holding this panel twice, and the re-render sets
        // the active panel.
        if (!Tabs.Panels.Contains(this))
        {
            Tabs.Panels.Add(this);

            Tabs.ReRender();
        }
    }

    public void Dispose()
    {
        if (Tabs is null)
            return;
        Tabs.RemovePanel(this);
    }

    private string TabStyle
    {
        get
        {
            return StyleBuilder.Create()
                               .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
                               .Build();
        }
    }

    private string Classname
    {
        get
        {
            // The active class is compared by Guid, and it is false when there is no Tabs or no
            // active panel.
            return ClassBuilder.Create("wf-mui-tab-panel")
                               .AddClass("active", Tabs?._activePanel?._panelId == _panelId)
                               .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                               .Build();
        }
    }
}
