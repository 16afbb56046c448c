using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// Pagination control to navigate between pages.
    /// </summary>
    public class Pagination : MuiComponentsBase
    {
        private int _count = 1;
        private int _selected = 1;
        private bool _selectedFirstSet = false;
        private bool _countSet;

        // NOTE: Weirdness to replicate behavior of material ui docs
        // These represents how many pagination items should be
        // displayed before and after the currently selected item
        private const int  MiddleCount = 3;
        private const int  BoundaryCount = 2;

        /// <summary>
        /// Gets or sets the <see cref="PaginationPosition"/>
        /// </summary>
        [Parameter]
        public PaginationPosition Position { get; set; }

        /// <summary>
        /// Total number of pages, cannot be smaller than 1
        /// </summary>
        [Parameter]
        public int Count
        {
            get => _count;
            set
            {
                // Count is clamped to at least 1, and Selected is pulled down so it never passes
                // the new page count.
                _count = Math.Max(1, value);
                _countSet = true;
                Selected = Math.Min(Selected, _count);
            }
        }
        
        /// <summary>
        /// Current page selected, cannot be smaller than 1 or larger than <see cref="Count"/>
        /// </summary>
        [Parameter]
        public int Selected
        {
            get => _selected;
            set
            {
                // Selected is clamped to 1..Count whether it changes from the UI or from the outside.
                if (_selected == value) return;
                
                // The first assignment may come before Count: it is clamped to Count once Count is
                // given, and otherwise Count's setter clamps it when it comes. Later ones are
                // clamped to 1..Count.
                if (!_selectedFirstSet)
                {
                    _selected = Math.Max(1, _countSet ? Math.Min(value, Count) : value);
                    _selectedFirstSet = true;
                }
                else
                    _selected = Math.Max(1, Math.Min(value, Count));
                // The callback is started but not awaited, so this setter returns before the
                // parent has handled the change.
                SelectedChanged.InvokeAsync(_selected);
            }
        }

        [Parameter]
        public EventCallback<int> SelectedChanged { get; set; }

        private string ClassName =>
            ClassBuilder.Create("wf-mui-pagination")
                .AddClass("wf-mui-pagination-" + Position.ToString().ToLower())
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();

        /// <summary>
        /// Generates a list of numbers (Enumerable) to create the pagination.
        /// In case count is not enough, -1 will be inserted as placeholder
        /// </summary>
        private IEnumerable<int> GeneratePagination()
        {
            var count = Count;

            // Up to 9 pages (2*2+3+2) every page is shown, so no placeholders are needed. The
            // count <= 4 test is already covered by this one.
            if (count <= 4 || count <= 2 * BoundaryCount + MiddleCount + 2)
            {
                return Enumerable.Range(1, Count).ToArray();
            }

            // Nine slots: two leading pages, one gap, three middle pages, one gap and two trailing
            // pages.
            var pages = new int[2 * BoundaryCount + MiddleCount + 2];
            for (var i = 0; i < BoundaryCount; ++i)
            {
                pages[i] = i + 1;
                pages[(2 * BoundaryCount + MiddleCount + 2) - i - 1] = Count - i;
            }

            int startMiddle;
            // The middle window is clamped at both ends. With Count = 20: Selected 3 gives 4,5,6;
            // Selected 19 gives 15,16,17; Selected 10 gives 9,10,11.
            if (Selected <= BoundaryCount + 2)
            {
                startMiddle = BoundaryCount + 2;
            }
            else if(Selected >= Count - BoundaryCount - 1)
            {
                startMiddle = Count - BoundaryCount - MiddleCount;
            }
            else
            {
                startMiddle = Selected - 1;
            }

            for (var i = 0; i < MiddleCount; ++i)
                pages[BoundaryCount + 1 + i] = startMiddle + i;

            // Insertion of placeholders (where number != current_index + 1)
            pages[BoundaryCount] = BoundaryCount + MiddleCount -1 < Selected ? -1 : (BoundaryCount + 1);
            // The slot right of the middle is -1 while Selected is before Count - 3; otherwise it
            // shows Count - 2.
            pages[2 * BoundaryCount + MiddleCount - 1] = Count - (BoundaryCount + 1) > Selected ? -1 : (Count - BoundaryCount);

            // A single-page gap is filled with that page instead of an ellipsis, e.g. 2, -1, 4
            // becomes 2, 3, 4.
            for (var i = 0; i < 2 * BoundaryCount + MiddleCount; ++i)
            {
                if (pages[i] + 2 == pages[i + 2])
                    pages[i + 1] = pages[i] + 1;
            }

            return pages;
        }
        
        /// <summary>
        /// Enter and Space select the page, matching the click behavior for elements given
        /// role="button".
        /// </summary>
        private async Task HandleKeyDown(int pageNumber, KeyboardEventArgs args)
        {
            if (args.Key is "Enter" or " ")
                Selected = pageNumber;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "nav");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.AddAttribute(2, "style", Style);
            __builder.AddMultipleAttributes(3, UserAttributes);
            __builder.AddAttribute(4, "aria-label", "Pagination");
            foreach (var pageNumber in GeneratePagination())
            {
                if (pageNumber == -1)
                {
                    // The ellipsis is hidden from assistive technology and cannot be selected.
                    __builder.AddMarkupContent(5, "<div class=\"disabled\" aria-hidden=\"true\">...</div>");
                }
                else if (pageNumber == Selected)
                {
                    __builder.OpenElement(6, "div");
                    __builder.AddAttribute(7, "class", "active");
                    __builder.AddAttribute(8, "role", "button");
                    __builder.AddAttribute(9, "tabindex", "0");
                    __builder.AddAttribute(10, "aria-current", "page");
                    __builder.AddAttribute(11, "aria-label", "Page " + pageNumber);
                    __builder.AddAttribute(12, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleKeyDown(pageNumber, e)));
                    __builder.AddContent(13, pageNumber);
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(14, "div");
                    __builder.AddAttribute(15, "role", "button");
                    __builder.AddAttribute(16, "tabindex", "0");
                    __builder.AddAttribute(17, "aria-label", "Go to page " + pageNumber);
                    __builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Selected = pageNumber));
                    __builder.AddAttribute(19, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleKeyDown(pageNumber, e)));
                    __builder.AddContent(20, pageNumber);
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
        }
    }
}
