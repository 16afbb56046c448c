/*
 * Tests the generic Table with Person rows. Rows come from either a FetchMethod or a Value,
 * columns come from T's properties when no header or row content is given, and both row clicks and
 * Enter reach OnRowClick. An exception that an async row handler throws later is checked on the
 * renderer's UnhandledException. The sorting test wires a ThCol with OrderBy to a filter record
 * and counts fetches: a click on the sortable header flips Order and fetches again, while a header
 * without OrderBy changes neither.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class TableTests : MuiTestContext
{
    public sealed record Person(string Name, int Age);

    /// <summary>
    /// Sets OrderBy to Name. Order comes from TableFilerBase and starts as "asc", since the first
    /// fetched row is Ann.
    /// </summary>
    private sealed record PersonFilter : TableFilerBase
    {
        public override string OrderBy { get; set; } = "Name";
    }

    /// <summary>
    /// The three people are already in name order, so ascending puts Ann first and descending puts
    /// Cid first.
    /// </summary>
    private static readonly Person[] People = [new("Ann", 30), new("Bob", 25), new("Cid", 40)];

    [Fact]
    public void A_table_with_a_FetchMethod_shows_the_fetched_rows_with_columns_from_T()
    {
        var clicked = new List<string>();
        var cut = Render<Table<Person>>(p => p
            .Add(x => x.FetchMethod, () => Task.FromResult(new TableData<Person> { Items = People }))
            .Add(x => x.Class, "people")
            .Add(x => x.OnRowClick, args => clicked.Add(args.RowItem.Name)));
        Assert.Contains("people", cut.Find("table").ClassList);

        // With no header content, the column headers follow Person's properties: Name, then Age.
        Assert.Equal(["Name", "Age"], cut.FindAll("th").Select(x => x.TextContent));
        Assert.Equal(3, cut.FindAll("tbody tr").Count);

        cut.FindAll("tbody tr")[1].Click();
        // Enter on a row counts as a click, so clicked gets Bob from row 1 and Cid from row 2.
        cut.FindAll("tbody tr")[2].KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.Equal(["Bob", "Cid"], clicked);
    }

    [Fact]
    public async Task A_row_click_handler_that_fails_later_is_reported()
    {
        var cut = Render<Table<Person>>(p => p
            .Add(x => x.Value, new TableData<Person> { Items = People })
            .Add(x => x.OnRowClick, async args =>
            {
                // Yielding first makes the throw happen after the click handler has returned,
                // which is the case under test.
                await Task.Yield();
                throw new InvalidOperationException(args.RowItem!.Name);
            }));

        cut.FindAll("tbody tr")[0].Click();
        // The exception reaches the renderer's UnhandledException. The five-second limit keeps the
        // test from waiting forever.
        Assert.Equal("Ann", (await Renderer.UnhandledException.WaitAsync(TimeSpan.FromSeconds(5))).Message);
        cut.FindAll("tbody tr")[1].KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.Equal("Bob", (await Renderer.UnhandledException.WaitAsync(TimeSpan.FromSeconds(5))).Message);
    }

    [Fact]
    public void A_ThCol_with_OrderBy_flips_the_order_and_the_rows_follow_but_one_without_does_nothing()
    {
        var filter = new PersonFilter();
        var fetches = 0;
        // A local fetch that counts its calls and sorts by Name according to filter.Order at the
        // time of each call.
        Task<TableData<Person>> Fetch()
        {
            fetches++;
            var ordered = filter.Order == "asc" ? People.OrderBy(x => x.Name) : People.OrderByDescending(x => x.Name);
            return Task.FromResult(new TableData<Person> { Items = ordered.ToArray() });
        }

        // Two header cells: the first sorts by Name and the second has no OrderBy.
        RenderFragment header = b =>
        {
            b.OpenComponent<ThCol>(0);
            b.AddComponentParameter(1, "OrderBy", "Name");
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)(c => c.AddContent(0, "Name")));
            b.CloseComponent();
            b.OpenComponent<ThCol>(3);
            b.AddComponentParameter(4, "ChildContent", (RenderFragment)(c => c.AddContent(0, "Age")));
            b.CloseComponent();
        };
        RenderFragment<Person> row = person => b =>
        {
            b.OpenComponent<TdCol>(0);
            b.AddComponentParameter(1, "ChildContent", (RenderFragment)(c => c.AddContent(0, person.Name)));
            b.CloseComponent();
        };
        var cut = Render<Table<Person>>(p => p
            .Add(x => x.Filter, filter)
            .Add(x => x.FetchMethod, Fetch)
            .Add(x => x.HeaderContent, header)
            .Add(x => x.RowContent, row));
        Assert.Equal("Ann", cut.Find("tbody td").TextContent);

        // Clicking the sortable header turns asc into desc and fetches again, so Cid comes first.
        cut.FindAll("th")[0].Click();

        Assert.Equal("desc", filter.Order);
        cut.WaitForAssertion(() => Assert.Equal("Cid", cut.Find("tbody td").TextContent));

        cut.FindAll("th")[1].Click();
        // There are still only two fetches, from the first render and the sort click, and Order is
        // unchanged after the Age header is clicked.
        Assert.Equal(2, fetches);
        Assert.Equal("desc", filter.Order);
    }
}
