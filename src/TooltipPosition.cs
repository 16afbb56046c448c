/*
 * Sides a tooltip may take: top, left, right or bottom. Top is the default value.
 */
namespace SELVILOR.MuiBlazor;

public enum TooltipPosition
{
    Top,

    Left,

    Right,

    Bottom
}
