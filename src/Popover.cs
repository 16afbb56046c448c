/*
 * Registers itself with an injected popover service and keeps that service informed, while
 * rendering only an empty marker div whose id carries the instance Guid. The service gets a create
 * call in OnInitializedAsync, a first update after the first render, further updates on each
 * parameter change after that, and a destroy call on disposal. The computed styles and classes are
 * not rendered here. They are exposed through the explicit IPopover members on the instance handed
 * to the service.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Popover : MuiComponentsBase, IPopover, IAsyncDisposable
{
    /// <summary>
    /// Stays false until the first-render update has finished. Until then, parameter changes send
    /// no update of their own and rely on that first one.
    /// </summary>
    private bool _afterFirstRender;
    
    [Inject]
    public IPopoverService PopoverService { get; set; } = null!;
    
    [Parameter]
    public int? MaxHeight { get; set; }
    
    [Parameter]
    public PopoverWidth PopoverWidth { get; set; } = PopoverWidths.Ignore;

    [Parameter]
    public bool Fixed { get; set; }

    [Parameter]
    public bool Open { get; set; }
    
    [Parameter]
    public Origin TransformOrigin { get; set; } = Origins.TopLeft;
    
    [Parameter]
    public Origin AnchorOrigin { get; set; } = Origins.TopLeft;
    
    [Parameter]
    public OverflowBehavior OverflowBehavior { get; set; } = OverflowBehaviors.FlipOnOpen;

    [Parameter]
    public int Elevation { get; set; } = 1;
    
    [Parameter]
    public double Duration { get; set; } = 250;
    
    [Parameter]
    public double Delay { get; set; } = 50;
    
    /// <summary>
    /// Fixed for the lifetime of the instance, and it forms the marker's id as popover-{Id}.
    /// </summary>
    public Guid Id { get; } = Guid.NewGuid();

    public object Tag { get; set; } = null!;

    [Parameter]
    public RenderFragment ChildContent { get; set; } = null!;

    /// <summary>
    /// Duration and Delay are always emitted through ToMs, so the defaults give 250 and 50.
    /// max-height appears only when MaxHeight has a value, and a non-blank Style is appended last.
    /// </summary>
    string IPopover.PopoverStyles => StyleBuilder.Create()
        .AddStyle("transition-duration", Duration.ToMs())
        .AddStyle("transition-delay", Delay.ToMs())
        .AddStyle("max-height", MaxHeight.ToPx(), MaxHeight.HasValue)
        .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
        .Build();
    
    /// <summary>
    /// The origin, anchor and overflow classes are always built from the values' string forms. The
    /// width class is skipped for PopoverWidths.Ignore. The elevation class is added only for 0 to
    /// 10, so an Elevation of 12 adds none. overflow-y-auto comes with a set MaxHeight so capped
    /// content can scroll.
    /// </summary>
    string IPopover.PopoverClass => ClassBuilder.Create("wf-mui-popover")
        .AddClass("wf-mui-popover-fixed", Fixed)
        .AddClass("wf-mui-popover-open", Open)
        .AddClass($"wf-mui-popover-{TransformOrigin}")
        .AddClass($"wf-mui-popover-anchor-{AnchorOrigin}")
        
        .AddClass($"wf-mui-popover-overflow-{OverflowBehavior}")
        
        .AddClass($"wf-mui-popover-{PopoverWidth}-width", PopoverWidth != PopoverWidths.Ignore)
        
        .AddClass($"wf-mui-elevation-{Elevation}", Elevation is >= 0 and <= 10)
        
        .AddClass("overflow-y-auto", MaxHeight.HasValue)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    protected override async Task OnInitializedAsync()
    {
        await PopoverService.CreatePopoverAsync(this);
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        
        if (_afterFirstRender)
        {
            // Safety: When changing content after initial render update the popover.
            await PopoverService.UpdatePopoverAsync(this);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await PopoverService.UpdatePopoverAsync(this);
            // Set only after the awaited update, so a parameter set that arrives during it sends
            // no second update.
            _afterFirstRender = true;
        }
        
        await base.OnAfterRenderAsync(firstRender);
    }

    public virtual async ValueTask DisposeAsync()
    {
        // Every exception from the destroy call, cancellation included, is caught here, so
        // DisposeAsync itself does not throw.
        try
        {
            await PopoverService.DestroyPopoverAsync(this);
        }
        catch (TaskCanceledException) { } // Expected, but need to catch to prevent client errors.
        catch (Exception) { }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", $"popover-{Id}");
        __builder.AddAttribute(2, "class", "wf-mui-popover-cascading-value");
        __builder.CloseElement();
    }
}
