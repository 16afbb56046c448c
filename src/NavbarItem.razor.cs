/*
 * Renders one navbar entry, either as a NavLink when Href is set or as a plain button, with an
 * optional dropdown that cascades this item to the nested NavbarItem components inside it. The
 * active state is worked out from the current URI each time parameters are set and each time the
 * location changes. Each item reports changes of its own active state to its parent, which counts
 * these reports and passes its own changes further up. Hover opens a dropdown only when the window
 * is wider than the small viewport maximum, while clicks and arrow keys toggle it at any width.
 * The location and window-width subscriptions made at initialisation are removed in DisposeAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// NavbarItem component for use within a <see cref="Navbar"/>
    /// </summary>
    public class NavbarItem : MuiComponentsBase, IAsyncDisposable
    {
        /// <summary>
        /// Drives the dropdown's visible class, aria-expanded, aria-hidden and which chevron icon
        /// is shown.
        /// </summary>
        private bool _isExpanded;
        private bool _isActive;
        private bool _hasActiveDescendant;
        /// <summary>
        /// This is the net count of true reports minus false reports from nested items, and
        /// _hasActiveDescendant holds whether it is above zero.
        /// </summary>
        private int _activeChildReports;

        /// <summary>
        /// Stays zero until OnInitializedAsync reads the real width; after that it is updated by
        /// the resize service's event.
        /// </summary>
        private int _windowWidth;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        private IWindowResizeService WindowResizeService { get; set; } = default!;

        /// <summary>
        /// This is cascaded by an enclosing NavbarItem's dropdown and is null for top-level items;
        /// it selects the menuitem role and receives active-state reports.
        /// </summary>
        [CascadingParameter]
        private NavbarItem? ParentItem { get; set; }

        /// <summary>
        /// The text of the item
        /// </summary>
        [Parameter]
        public string? Text { get; set; }

        /// <summary>
        /// The navigation link URL
        /// </summary>
        [Parameter]
        public string? Href { get; set; }

        /// <summary>
        /// The icon for the item
        /// </summary>
        [Parameter]
        public MaterialSymbol? Icon { get; set; }

        /// <summary>
        /// When to mark the link as active
        /// </summary>
        [Parameter]
        public NavLinkMatch Match { get; set; }

        /// <summary>
        /// Child items rendered inside this item's dropdown
        /// Use <see cref="NavbarItem"/> components directly inside
        /// </summary>
        [Parameter]
        public RenderFragment? ChildItems { get; set; }

        /// <summary>
        /// Fires when the item is clicked. Used on leaf items without an <see cref="Href"/>.
        /// </summary>
        [Parameter]
        public EventCallback OnClick { get; set; }

        /// <summary>
        /// Whether the item is disabled
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; }

        /// <summary>
        /// True whenever ChildItems is supplied, even if the fragment renders no items.
        /// </summary>
        private bool HasChildren => ChildItems is not null;
        private bool IsMobile => _windowWidth <= ViewPortSizes.Sm.Maximum;

        /// <summary>
        /// The location handler is attached before the awaited calls, so a navigation during those
        /// calls still updates the active state.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            NavigationManager.LocationChanged += OnLocationChanged;
            await WindowResizeService.AddResizeListener();
            WindowResizeService.OnWindowWidthChange += OnWindowWidthChange;
            _windowWidth = await WindowResizeService.GetCurrentWindowWidth();
        }

        protected override void OnParametersSet()
        {
            // Runs on every parameter set, so a changed Href or Match is re-evaluated. The change
            // check in UpdateActiveState keeps repeated calls from inflating the parent's count.
            UpdateActiveState();
        }

        private void OnLocationChanged(object? sender, LocationChangedEventArgs e)
        {
            UpdateActiveState();
            // LocationChanged is raised outside Blazor's UI event pipeline, so nothing re-renders
            // unless it is requested here.
            StateHasChanged();
        }

        private void UpdateActiveState()
        {
            // The previous value is kept so the parent is told only about a change. A report on
            // every call would push the parent's counter past the number of active children.
            var wasActive = _isActive;

            if (Href is null)
            {
                _isActive = false;
            }
            else
            {
                // Both sides are reduced to base-relative paths without query or fragment, so that
                // absolute and relative Href values compare the same way and "docs?page=2" is "docs".
                var current = NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0];
                // For example, with the base at /app/, an Href of "/app/docs?x=1" and a relative
                // Href of "docs" both reduce to "docs".
                var target = NavigationManager.ToBaseRelativePath(NavigationManager.ToAbsoluteUri(Href).ToString()).Split('?', '#')[0];

                // In prefix mode the character after the prefix must be '/', so "docs" matches
                // "docs" and "docs/intro" but not "docsearch".
                _isActive = Match == NavLinkMatch.All
                    ? current.Equals(target, StringComparison.OrdinalIgnoreCase)
                    : current.StartsWith(target, StringComparison.OrdinalIgnoreCase)
                      && (current.Length == target.Length || current[target.Length] == '/');
            }

            if (ParentItem is not null && _isActive != wasActive)
            {
                // The parent counts these reports, so it stays marked while another child is
                // still active.
                ParentItem.SetActiveDescendant(_isActive);
            }
        }

        private void OnMouseEnter()
        {
            // On narrow windows and on leaf items, hover does nothing; there, only clicks and keys
            // change expansion.
            if (IsMobile || !HasChildren)
            {
                return;
            }
            _isExpanded = true;
            StateHasChanged();
        }

        private void OnMouseLeave()
        {
            if (IsMobile || !HasChildren)
            {
                return;
            }
            _isExpanded = false;
            StateHasChanged();
        }

        /// <summary>
        /// This handler is bound only in the button rendering. Items with children toggle their
        /// dropdown and never invoke OnClick; leaf items invoke it only if a delegate is bound.
        /// </summary>
        private async Task OnItemClick()
        {
            if (Disabled)
            {
                return;
            }

            if (HasChildren)
            {
                _isExpanded = !_isExpanded;
            }
            else if (OnClick.HasDelegate)
            {
                await OnClick.InvokeAsync();
            }
        }

        /// <summary>
        /// This handler is bound only in the NavLink rendering, and it does not toggle the link's
        /// own dropdown.
        /// </summary>
        private async Task OnLinkClick()
        {
            // A disabled link does nothing, as a disabled button does; the render also keeps it
            // from navigating.
            if (Disabled)
            {
                return;
            }

            // Closes only the direct parent's dropdown. Without this, the parent's menu would stay
            // open after a menu link is followed.
            ParentItem?.Collapse();
            if (OnClick.HasDelegate)
            {
                await OnClick.InvokeAsync();
            }
        }

        /// <summary>
        /// The EventCallback is created with this component as receiver, so Blazor re-renders after
        /// the handler and no StateHasChanged is needed.
        /// </summary>
        private void OnKeyDown(KeyboardEventArgs args)
        {
            if (Disabled)
            {
                return;
            }

            if (HasChildren && args.Key is "ArrowDown" or "ArrowRight")
            {
                _isExpanded = true;
            }
            else if (HasChildren && args.Key == "Escape")
            {
                _isExpanded = false;
            }
            // Enter and Space on an item without Href reach OnItemClick through the native
            // button's own click.
        }

        /// <summary>
        /// Called from a child's click handler, whose EventCallback re-renders only the child, so
        /// this item requests its own render. The early return skips a render when the dropdown is
        /// already closed.
        /// </summary>
        internal void Collapse()
        {
            if (!_isExpanded)
            {
                return;
            }
            _isExpanded = false;
            StateHasChanged();
        }

        /// <summary>
        /// The item is marked active for its own link or for any active nested item, so ancestors
        /// of an active link are highlighted too.
        /// </summary>
        private string ItemClassName => ClassBuilder.Create("wf-mui-navbar-item")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .AddClass("wf-mui-navbar-item-active", _isActive || _hasActiveDescendant)
            .AddClass("wf-mui-navbar-item-disabled", Disabled)
            .AddClass("wf-mui-navbar-item-has-children", HasChildren)
            .AddClass("wf-mui-navbar-item-expanded", _isExpanded)
            .Build();

        private string LinkClassName => ClassBuilder.Create("wf-mui-navbar-item-link")
            .Build();

        /// <summary>
        /// The dropdown stays in the render tree when collapsed and is hidden only through this
        /// class.
        /// </summary>
        private string DropdownClassName => ClassBuilder.Create("wf-mui-navbar-dropdown")
            .AddClass("wf-mui-navbar-dropdown-visible", _isExpanded)
            .Build();

        /// <summary>
        /// The resize service raises a plain .NET event, which does not trigger a render by itself.
        /// </summary>
        private void OnWindowWidthChange(object? _, int width)
        {
            _windowWidth = width;
            StateHasChanged();
        }

        /// <summary>
        /// Walks up the cascade so each ancestor, not just the direct parent, is highlighted when a
        /// nested link is active. Each child reports only changes of its own link and of its
        /// descendants, so counting the reports keeps the item marked while any of them is still
        /// active, whatever order they come in.
        /// </summary>
        internal void SetActiveDescendant(bool hasActive)
        {
            var hadActiveDescendant = _hasActiveDescendant;
            // For example, two active children report +1 twice, giving a count of 2. One turning
            // inactive gives 1, so the item stays marked; the other turning inactive gives 0,
            // which unmarks the item and reports false upward.
            _activeChildReports += hasActive ? 1 : -1;
            _hasActiveDescendant = _activeChildReports > 0;
            // Re-renders so the active class reflects the new count.
            StateHasChanged();
            // The parent call runs after this item renders, and only for a change; a root item has
            // no ParentItem, which ends the chain.
            if (_hasActiveDescendant != hadActiveDescendant)
            {
                ParentItem?.SetActiveDescendant(_hasActiveDescendant);
            }
        }

        public async ValueTask DisposeAsync()
        {
            // Both handlers are detached so the navigation manager and the service stop calling
            // into a disposed component.
            NavigationManager.LocationChanged -= OnLocationChanged;
            WindowResizeService.OnWindowWidthChange -= OnWindowWidthChange;
            await WindowResizeService.RemoveResizeListener();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The hover handlers are on the outer div, which also contains the dropdown, so moving
            // the pointer from the link into the menu does not close it.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ItemClassName);
            __builder.AddAttribute(2, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseEnter));
            __builder.AddAttribute(3, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseLeave));
            // UserAttributes come after class, so a class key in them takes precedence over
            // ItemClassName.
            __builder.AddMultipleAttributes(4, UserAttributes);
            if (Href is not null)
            {
                // NavLink applies its own "active" class to the anchor by its own matching.
                // _isActive separately drives the wrapper's class and the reports to the parent.
                __builder.OpenComponent<NavLink>(5);
                __builder.AddComponentParameter(6, "href", Href);
                __builder.AddComponentParameter(7, nameof(NavLink.Match), Match);
                __builder.AddComponentParameter(8, nameof(NavLink.ActiveClass), "active");
                __builder.AddComponentParameter(9, "class", LinkClassName);
                // Passing null leaves the attribute out, so top-level links carry no menuitem
                // role.
                __builder.AddComponentParameter(10, "role", ParentItem is null ? null : "menuitem");
                __builder.AddComponentParameter(11, "aria-disabled", Disabled.ToString().ToLowerInvariant());
                __builder.AddComponentParameter(12, "aria-haspopup", HasChildren ? "menu" : null);
                __builder.AddComponentParameter(13, "aria-expanded", HasChildren ? _isExpanded.ToString().ToLowerInvariant() : null);
                // Anchors have no disabled attribute, so -1 takes a disabled link out of the tab
                // order.
                __builder.AddComponentParameter(14, "tabindex", Disabled ? (object)(-1) : null);
                __builder.AddComponentParameter(15, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
                __builder.AddComponentParameter(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnLinkClick));
                // Cancels the browser's default click action while disabled, so a disabled link
                // does not navigate.
                __builder.AddEventPreventDefaultAttribute(58, "onclick", Disabled);
                __builder.AddAttribute(17, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    if (Icon is not null)
                    {
                        __builder2.OpenComponent<Icon>(18);
                        __builder2.AddComponentParameter(19, "MaterialSymbol", Icon);
                        __builder2.AddComponentParameter(20, "Size", Sizes.Small);
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenElement(21, "span");
                    __builder2.AddAttribute(22, "class", "wf-mui-navbar-item-text");
                    __builder2.AddContent(23, Text);
                    __builder2.CloseElement();
                    if (HasChildren)
                    {
                        __builder2.OpenComponent<Icon>(24);
                        // The chevron points up while the dropdown is open and down while it is
                        // closed.
                        __builder2.AddComponentParameter(25, "MaterialSymbol", _isExpanded ? MaterialSymbols.ExpandLess : MaterialSymbols.ExpandMore);
                        __builder2.AddComponentParameter(26, "Size", Sizes.Small);
                        __builder2.AddComponentParameter(27, "Class", "wf-mui-navbar-item-chevron");
                        __builder2.CloseComponent();
                    }
                }));
                __builder.CloseComponent();
            }
            else
            {
                // Setting type="button" keeps the item from submitting an enclosing form. The
                // native disabled attribute below blocks clicks while Disabled is set.
                __builder.OpenElement(28, "button");
                __builder.AddAttribute(29, "type", "button");
                __builder.AddAttribute(30, "class", LinkClassName);
                __builder.AddAttribute(31, "role", ParentItem is null ? null : "menuitem");
                __builder.AddAttribute(32, "disabled", Disabled);
                __builder.AddAttribute(33, "aria-haspopup", HasChildren ? "menu" : null);
                __builder.AddAttribute(34, "aria-expanded", HasChildren ? _isExpanded.ToString().ToLowerInvariant() : null);
                __builder.AddAttribute(35, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
                __builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnItemClick));
                if (Icon is not null)
                {
                    __builder.OpenComponent<Icon>(37);
                    __builder.AddComponentParameter(38, "MaterialSymbol", Icon);
                    __builder.AddComponentParameter(39, "Size", Sizes.Small);
                    __builder.CloseComponent();
                }
                __builder.OpenElement(40, "span");
                __builder.AddAttribute(41, "class", "wf-mui-navbar-item-text");
                __builder.AddContent(42, Text);
                __builder.CloseElement();
                if (HasChildren)
                {
                    __builder.OpenComponent<Icon>(43);
                    __builder.AddComponentParameter(44, "MaterialSymbol", _isExpanded ? MaterialSymbols.ExpandLess : MaterialSymbols.ExpandMore);
                    __builder.AddComponentParameter(45, "Size", Sizes.Small);
                    __builder.AddComponentParameter(46, "Class", "wf-mui-navbar-item-chevron");
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
            }
            // Nested items stay mounted while the dropdown is collapsed, so their active-state
            // reports still reach this item.
            if (HasChildren)
            {
                __builder.OpenElement(47, "div");
                __builder.AddAttribute(48, "class", DropdownClassName);
                __builder.AddAttribute(49, "aria-hidden", (!_isExpanded).ToString().ToLowerInvariant());
                __builder.OpenElement(50, "div");
                __builder.AddAttribute(51, "class", "wf-mui-navbar-dropdown-content");
                __builder.AddAttribute(52, "role", "menu");
                __builder.AddAttribute(53, "aria-label", Text);
                // Cascading this instance is what gives each nested NavbarItem its ParentItem.
                __builder.OpenComponent<CascadingValue<NavbarItem>>(54);
                __builder.AddComponentParameter(55, nameof(CascadingValue<NavbarItem>.Value), this);
                __builder.AddComponentParameter(56, nameof(CascadingValue<NavbarItem>.ChildContent), (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(57, ChildItems);
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
