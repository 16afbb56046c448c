/*
 * Table types: a wrapper for items, a filter base that holds the sort key and direction, and the
 * argument for a row click.
 */
namespace SELVILOR.MuiBlazor;

public sealed record TableData<T>()
{
    public IEnumerable<T> Items { get; init; } = [];
}

public abstract record TableFilerBase()
{
    private string _order = "asc";

    public string Order
    {
        get => _order;
        set => _order = value;
    }

    public abstract string OrderBy { get; set; }

    /// <summary>
    /// With OrderBy "name", sorting by "name" flips asc to desc, and sorting by "date" sets "date"
    /// with asc.
    /// </summary>
    public void ChangeSorting(string orderBy)
    {
        if (orderBy == OrderBy)
            Order = Order == "asc" ? "desc" : "asc";
        else
        {
            OrderBy = orderBy;
            Order = "asc";
        }
    }
}

public readonly record struct TableRowClickArgs<T>(T RowItem);
