using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Renders the content of every Popover of the page in one container, above the page. It goes in
/// the layout, before the content that holds popovers, so it has subscribed when they register.
/// </summary>
public class PopoverProvider : MuiComponentsBase, IPopoverObserver, IDisposable
{
    [Inject]
    private IPopoverService PopoverService { get; set; } = null!;

    public Guid Id { get; } = Guid.NewGuid();

    /// <summary>
    /// False for a second provider when duplicates are allowed: it renders nothing and the first
    /// stays in charge.
    /// </summary>
    private bool _isActive;

    protected override async Task OnInitializedAsync()
    {
        if (await PopoverService.GetProviderCountAsync() > 0)
        {
            if (PopoverService.PopoverOptions.ThrowOnDuplicateProvider)
            {
                throw new InvalidOperationException(
                    "Only one PopoverProvider is allowed. Remove the duplicate from the layout.");
            }

            return;
        }

        PopoverService.Subscribe(this);
        _isActive = true;
    }

    /// <summary>
    /// Creates and removals change the list of holders; an update re-renders only its own holder,
    /// which the service does through the holder's Render.
    /// </summary>
    public Task PopoverCollectionUpdatedNotificationAsync(PopoverHolderContainer container, CancellationToken cancellationToken = default)
        => container.Operation == PopoverHolderOperation.Update ? Task.CompletedTask : InvokeAsync(StateHasChanged);

    protected override void OnAfterRender(bool firstRender)
    {
        foreach (var holder in PopoverService.ActivePopovers.OfType<PopoverHolder>())
        {
            if (holder.ElementReference is not null)
            {
                holder.MarkConnected();
            }
        }
    }

    public void Dispose()
    {
        if (_isActive)
        {
            PopoverService.Unsubscribe(this);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (!_isActive)
        {
            return;
        }

        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", PopoverService.PopoverOptions.ContainerClass);
        foreach (var holder in PopoverService.ActivePopovers)
        {
            __builder.OpenComponent<Render>(2);
            __builder.SetKey(holder.Id);
            __builder.AddComponentParameter(3, nameof(Render.ChildContent), (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "id", $"popovercontent-{holder.Id}");
                __builder2.AddAttribute(6, "class", holder.Class);
                __builder2.AddAttribute(7, "style", holder.Style);
                __builder2.AddMultipleAttributes(8, holder.UserAttributes!);
                if (holder.ShowContent)
                {
                    __builder2.AddContent(9, holder.Fragment);
                }
                __builder2.CloseElement();
            }));
            __builder.AddComponentReferenceCapture(10, render => holder.ElementReference = (Render)render);
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
