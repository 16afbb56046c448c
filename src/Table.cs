/*
 * Declares enums for cell alignment, the internal table sections and sort direction. Each defaults
 * to its zero member: Start, Body and None.
 */
namespace SELVILOR.MuiBlazor;

public enum TableCellAlign
{
    Start = 0,
    Center = 1,
    End = 2
}

internal enum TableSection
{
    Body = 0,
    Head = 1,
    Footer = 2
}

public enum TableSortDirection
{
    None = 0,
    Ascending = 1,
    Descending = 2
}
