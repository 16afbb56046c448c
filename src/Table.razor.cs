using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    /// <summary>
    /// Use the table to organize information for the user, either for backend based solutions, or otherwise.
    /// </summary>
    /// <typeparam name="T">Model type.</typeparam>
    public class Table<T> : TableBase
    {
        /// <summary>
        /// If true, the table will have borders.
        /// </summary>
        [Parameter]
        public bool Bordered { get; set; }

        /// <summary>
        /// If true, the table will have hover border.
        /// </summary>
        [Parameter]
        public bool Hover { get; set; }

        /// <summary>
        /// If true, the table will have dense rows.
        /// </summary>
        [Parameter]
        public bool Dense { get; set; }
        
        /// <summary>
        /// If true, the table will have rounded border.
        /// </summary>
        [Parameter]
        public bool Rounded { get; set; }

        /// <summary>
        /// The data for the table, use this parameter for personal data tables (not automatically fetched).
        /// </summary>
        [Parameter]
        public TableData<T>? Value { get; set; }

        /// <summary>
        /// Use this for a custom table column group structure.
        /// </summary>
        [Parameter]
        public RenderFragment? ColGroup { get; set; }

        /// <summary>
        /// Use this for a custom table head content.
        /// </summary>
        [Parameter]
        public RenderFragment? HeaderContent { get; set; }

        /// <summary>
        /// Use this for a custom table row content.
        /// Matches <see cref="Value"/> items, one by one.
        /// </summary>
        [Parameter]
        public RenderFragment<T>? RowContent { get; set; }
        
        /// <summary>
        /// Called when a row is clicked.
        /// </summary>
        [Parameter]
        public EventCallback<TableRowClickArgs<T>> OnRowClick { get; set; }

        /// <summary>
        /// A method for an automatically fetched table data.
        /// </summary>
        [Parameter]
        public Func<Task<TableData<T>>>? FetchMethod { get; set; }

        /// <summary>
        /// The elevation of the table.
        /// </summary>
        [Parameter]
        public int Elevation { get; set; } = 1;

        private Task FireRowClick(T? rowItem)
        {
            // The handler's task is handed back to the event, so a failing handler is reported.
            return OnRowClick.InvokeAsync(new TableRowClickArgs<T>(rowItem));
        }

        private async Task HandleRowKeyDown(T? rowItem, KeyboardEventArgs args)
        {
            if (args.Key is "Enter" or " ")
                await FireRowClick(rowItem);
        }

        /// <summary>
        /// A table given a FetchMethod fetches its data once when it is initialised; without one,
        /// FetchData does nothing.
        /// </summary>
        protected override Task OnInitializedAsync() => FetchData();

        /// <summary>
        /// Fetches data from the backend service, adding results to <see cref="Value"/>.
        /// </summary>
        public override async Task FetchData()
        {
            if (FetchMethod is null)
                return;

            // This replaces any Value passed in as a parameter, and re-renders the table, since
            // callers such as a sorting ThCol cannot.
            Value = await FetchMethod();
            StateHasChanged();
        }

        /// <summary>
        /// Used to create the appropriate css class.
        /// </summary>
        private string ClassName => ClassBuilder.Create("wf-mui-table")
            .AddClass("wf-mui-table-bordered", Bordered)
            .AddClass("wf-mui-table-dense", Dense)
            .AddClass("wf-mui-table-rounded", Rounded)
            .AddClass("wf-mui-table-hover", Hover)
            .AddClass($"elevation-{Elevation}")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "table");
            __builder.AddMultipleAttributes(1, UserAttributes);
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "style", Style);
            if (ColGroup is not null)
            {
                __builder.OpenElement(4, "colgroup");
                __builder.AddContent(5, ColGroup);
                __builder.CloseElement();
            }
            
            __builder.OpenComponent<CascadingValue<Table<T>>>(6);
            __builder.AddAttribute(7, nameof(CascadingValue<Table<T>>.Value), this);
            // Descendants must ask for this cascade by the name "Table" to receive the table
            // instance.
            __builder.AddAttribute(8, nameof(CascadingValue<Table<T>>.Name), "Table");
            __builder.AddAttribute(9, nameof(CascadingValue<Table<T>>.ChildContent), (RenderFragment) (__builder2 =>
            {
                __builder2.OpenElement(10, "thead");
                __builder2.OpenElement(11, "tr");
                if (HeaderContent is not null)
                {
                    __builder2.AddContent(12, HeaderContent);
                }
                else
                {
                    // Without HeaderContent the headers are the public property names of T, in
                    // reflection order; the fallback cells below use the same order.
                    foreach (var header in typeof(T).GetProperties())
                    {
                        __builder2.OpenElement(13, "th");
                        __builder2.AddContent(14, header.Name);
                        __builder2.CloseElement();
                    }
                }

                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(15, "\n        ");
                __builder2.OpenElement(16, "tbody");
                if (Value is not null)
                {
                    foreach (var item in Value.Items)
                    {
                        __builder2.OpenElement(17, "tr");
                        // Handlers are attached to every row, but role and tabindex are set only
                        // when OnRowClick is bound, so rows without a handler cannot be focused by
                        // keyboard.
                        __builder2.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => FireRowClick(item)));
                        __builder2.AddAttribute(19, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleRowKeyDown(item, e)));
                        __builder2.AddAttribute(20, "role", OnRowClick.HasDelegate ? "button" : null);
                        __builder2.AddAttribute(21, "tabindex", OnRowClick.HasDelegate ? "0" : null);
                        if (RowContent is not null)
                        {
                            __builder2.AddContent(22, RowContent(item));
                        }
                        else
                        {
                            foreach (var column in typeof(T).GetProperties())
                            {
                                __builder2.OpenElement(23, "td");
                                // A null property value renders an empty cell.
                                __builder2.AddContent(24, column.GetValue(item));
                                __builder2.CloseElement();
                            }
                        }

                        __builder2.CloseElement();
                    }
                }

                __builder2.CloseElement();
            }));

            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
