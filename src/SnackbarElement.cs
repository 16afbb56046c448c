/*
 * Displays one snackbar as an icon, its message, a spacer and an optional close button. Its
 * styling and behaviour come from the snackbar's own configuration or, when that is null, from the
 * injected one. After the first render it may start the auto-dismiss timer, then adds the shown
 * class a moment later. Closing, whether by timer or by the close button, removes the shown class,
 * waits 250 ms, then raises the snackbar's Close.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class SnackbarElement : MuiComponentsBase, IDisposable
{
    [Parameter, EditorRequired]
    public required Snackbar Snackbar { get; set; }

    [Inject]
    private SnackbarConfiguration Configuration { get; set; } = new();
    
    /// <summary>
    /// The per-snackbar configuration wins over the injected default for the timeout, the variant
    /// fallback and the close icon.
    /// </summary>
    private SnackbarConfiguration EffectiveConfiguration => Snackbar.Configuration ?? Configuration;
    
    /// <summary>
    /// Error, Warning and Success each map to their own symbol. Any other severity shows the info
    /// symbol.
    /// </summary>
    private MaterialSymbol Icon => Snackbar.Severity switch
    {
        Severity.Error => MaterialSymbols.Error,
        Severity.Warning => MaterialSymbols.Warning,
        Severity.Success => MaterialSymbols.Check,
        _ => MaterialSymbols.Info,
    };

    private bool _visible;
    private readonly System.Timers.Timer _timer = new();
    
    /// <summary>
    /// The variant class comes from the snackbar's own Variant, or else from the effective
    /// configuration, lower-cased. For example, severity Error adds wf-mui-snackbar-error.
    /// </summary>
    private string ClassName => ClassBuilder.Create("wf-mui-snackbar")
        .AddClass("wf-mui-snackbar-" + (Snackbar.Variant?.ToString().ToLower() ?? EffectiveConfiguration.SnackbarVariant.ToString().ToLower()))
        .AddClass("wf-mui-snackbar-" + Snackbar.Severity.ToString().ToLower())
        .AddClass("wf-mui-snackbar-shown", _visible)
        .AddClass("wf-mui-clickable-snackbar", Snackbar.IsClickable)
        .Build();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
        {
            return;
        }
        // The timer is set up once, on the first render only. DisplayTimeout is taken as
        // milliseconds, because Interval is in milliseconds. 0 or Timeout.Infinite means no
        // auto-dismiss, and the timer takes no interval below 1, so it starts only for a positive one.
        if (EffectiveConfiguration.DisplayTimeout > 0)
        {
            _timer.Enabled = true;
            _timer.Interval = EffectiveConfiguration.DisplayTimeout;
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }
        // The element is first rendered without wf-mui-snackbar-shown, and the class is added 10
        // ms later. This gives the page a class change that a CSS transition can act on.
        await Task.Delay(10);
        _visible = true;
        await InvokeAsync(StateHasChanged);
    }
    
    /// <summary>
    /// A snackbar closed or removed before its timeout stops its timer with it.
    /// </summary>
    public void Dispose() => _timer.Dispose();

    /// <summary>
    /// The timer is stopped first so it cannot fire again while the close is running. Elapsed runs
    /// off the renderer's context, so the close is dispatched through InvokeAsync.
    /// </summary>
    private async void TimerOnElapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        _timer.Stop();
        await InvokeAsync(CloseSnackbar);
    }

    private async Task CloseSnackbar()
    {
        // Hiding first and raising Close only after the wait keeps the element rendered while its
        // close transition runs.
        _visible = false;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(TimeSpan.FromMilliseconds(250)); // Give snackbar close transition time to finish.
        await InvokeAsync(Snackbar.Close);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", ClassName);
        // A click anywhere on the element raises the snackbar's Click. What follows depends on the
        // handlers attached to that snackbar.
        __builder.AddAttribute(2, "onclick", () => Snackbar.Click());
        __builder.AddAttribute(3, "aria-live", "polite");
        __builder.AddAttribute(4, "aria-atomic", "true");
        // Only errors and warnings get role alert. For other severities the null value leaves the
        // attribute out.
        __builder.AddAttribute(5, "role", Snackbar.Severity is Severity.Error or Severity.Warning ? "alert" : null);
        __builder.OpenComponent<Icon>(6);
        __builder.AddComponentParameter(7, "MaterialSymbol", Icon);
        __builder.AddComponentParameter(8, "Class", "me-2");
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\n    ");
        __builder.OpenComponent<WFText>(10);
        __builder.AddComponentParameter(11, "Typo", Typo.Body2);
        __builder.AddAttribute(12, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(13, Snackbar.Message);
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(14, "\n    ");
        __builder.OpenComponent<Spacer>(15);
        __builder.CloseComponent();
        __builder.AddMarkupContent(16, "\n    ");
        // The close button calls CloseSnackbar directly, so it goes through the same hide, wait
        // and Close sequence as a timeout.
        if (EffectiveConfiguration.ShowCloseIcon)
        {
            __builder.OpenComponent<IconButton>(17);
            __builder.AddComponentParameter(18, "MaterialSymbol", MaterialSymbols.Close);
            __builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseSnackbar));
            __builder.AddComponentParameter(20, "Size", Sizes.Small);
            __builder.AddComponentParameter(21, "AriaLabel", "Close");
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
