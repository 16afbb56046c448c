/*
 * Renders a trigger button that shows the current query, or the label when the query is empty,
 * and, while Open is true, a modal dialog holding a close button, a SearchBar and any child
 * content. Both the open state and the query belong to the parent. This component only requests
 * changes through OpenChanged and QueryChanged, and the new values come back to it as parameters.
 * Each parameter update records the wanted open state on a NativeModalLifecycle that is keyed by
 * the dialog id and built on first use. Each completed render then asks that lifecycle to
 * synchronize.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class SearchView : MuiComponentsBase, IAsyncDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own id and the
    /// trigger's aria-controls names only this instance's dialog.
    /// </summary>
    private readonly string _dialogId = $"wf-mui-search-view-{Guid.NewGuid():N}";
    private NativeModalLifecycle? _modalLifecycle;

    [Inject]
    private IJSRuntime JS { get; set; } = null!;

    [Parameter]
    public bool Open { get; set; }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    [Parameter]
    public string Query { get; set; } = string.Empty;

    [Parameter]
    public EventCallback<string> QueryChanged { get; set; }

    [Parameter]
    public string Label { get; set; } = "Search";

    [Parameter]
    public string CloseLabel { get; set; } = "Close search";

    [Parameter]
    public string ClearLabel { get; set; } = "Clear";

    [Parameter]
    public string SubmitLabel { get; set; } = "Search";

    [Parameter]
    public string? Placeholder { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool ReadOnly { get; set; }

    [Parameter]
    public EventCallback<string> OnSubmit { get; set; }

    [Parameter]
    public EventCallback OnClear { get; set; }

    [Parameter]
    public RenderFragment? SuggestionContent { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// First used in OnParametersSet and reused afterwards, so one lifecycle object follows the
    /// dialog for the component's whole life.
    /// </summary>
    private NativeModalLifecycle ModalLifecycle => _modalLifecycle ??= new NativeModalLifecycle(JS, _dialogId);

    private string ClassName =>
        ClassBuilder
            .Create("wf-mui-search-view")
            .AddClass(Class,
                !string.IsNullOrWhiteSpace(Class))
            .Build();

    protected override void OnParametersSet() => ModalLifecycle.SetDesiredState(Open, true);

    /// <summary>
    /// Runs after every render, not only the first, because the dialog markup appears and
    /// disappears with Open.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender) => ModalLifecycle.SynchronizeAsync();

    private Task OpenAsync()
    {
        // This only requests opening, and Open stays false until the parent passes true back. A
        // click while disabled or already open does nothing.
        return !Disabled && !Open ? OpenChanged.InvokeAsync(true) : Task.CompletedTask;
    }

    private Task CloseAsync()
    {
        return Open ? OpenChanged.InvokeAsync(false) : Task.CompletedTask;
    }

    private Task HandleKeyDown(KeyboardEventArgs args)
    {
        return args.Key == "Escape" ? CloseAsync() : Task.CompletedTask;
    }

    private async Task HandleQueryChanged(string query)
    {
        // Disabled and read-only views ignore edits. An unchanged query raises no second
        // notification.
        if (Disabled || ReadOnly || Query == query)
        {
            return;
        }

        // Stored locally before notifying, so the next render shows the new text without waiting
        // for the parent.
        Query = query;
        await QueryChanged.InvokeAsync(query);
    }

    /// <summary>
    /// If the lifecycle was never created, a completed task is returned.
    /// </summary>
    public ValueTask DisposeAsync() => _modalLifecycle?.DisposeAsync() ?? ValueTask.CompletedTask;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, UserAttributes);
        builder.AddAttribute(2, "class", ClassName);
        builder.AddAttribute(3, "style", Style);

        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "class", "wf-mui-search-view-trigger");
        builder.AddAttribute(7, "disabled", Disabled);
        builder.AddAttribute(8, "aria-haspopup", "dialog");
        // bool.ToString gives "True" or "False", so it is lowered to the form ARIA uses.
        builder.AddAttribute(9, "aria-expanded", Open.ToString().ToLowerInvariant());
        builder.AddAttribute(10, "aria-controls", _dialogId);
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAsync));
        // With an empty Query the trigger reads the label, "Search" by default. Otherwise it reads
        // the query text itself.
        builder.AddContent(12, string.IsNullOrEmpty(Query) ? Label : Query);
        builder.CloseElement();

        // The dialog exists in the markup only while Open is true, so closing removes it together
        // with the SearchBar.
        if (Open)
        {
            builder.OpenElement(13, "dialog");
            builder.AddAttribute(14, "id", _dialogId);
            builder.AddAttribute(15, "class", "wf-mui-search-view-surface");
            builder.AddAttribute(16, "aria-modal", "true");
            builder.AddAttribute(17, "aria-label", Label);
            builder.AddAttribute(18, "tabindex", "-1");
            builder.AddAttribute(19, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            // Keydown events stop at the dialog, so an Escape handled here does not also reach
            // handlers on enclosing elements.
            builder.AddEventStopPropagationAttribute(20, "onkeydown", true);

            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "type", "button");
            builder.AddAttribute(23, "aria-label", CloseLabel);
            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAsync));
            builder.AddContent(25, CloseLabel);
            builder.CloseElement();

            builder.OpenComponent<SearchBar>(27);
            builder.AddComponentParameter(28, "Query", Query);
            // Edits come back through HandleQueryChanged, so its disabled, read-only and no-change
            // checks apply before QueryChanged fires.
            builder.AddComponentParameter(29, "QueryChanged", EventCallback.Factory.Create<string>(this, HandleQueryChanged));
            builder.AddComponentParameter(30, "Label", Label);
            builder.AddComponentParameter(31, "Placeholder", Placeholder);
            builder.AddComponentParameter(32, "ClearLabel", ClearLabel);
            builder.AddComponentParameter(33, "SubmitLabel", SubmitLabel);
            builder.AddComponentParameter(34, "Disabled", Disabled);
            builder.AddComponentParameter(35, "ReadOnly", ReadOnly);
            builder.AddComponentParameter(36, "OnSubmit", OnSubmit);
            builder.AddComponentParameter(37, "OnClear", OnClear);
            builder.AddComponentParameter(38, "SuggestionContent", SuggestionContent);
            builder.CloseComponent();

            builder.AddContent(40, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
