/*
 * Places pagination right, left or center. Right is zero, so it is the default value.
 */
namespace SELVILOR.MuiBlazor;

public enum PaginationPosition
{
    Right = 0,
    Left = 1,
    Center = 2
}
