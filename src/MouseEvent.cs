/*
 * Names three mouse triggers: left click, right click and mouse over.
 */
namespace SELVILOR.MuiBlazor;

public enum MouseEvent
{
    LeftClick,
    RightClick,
    MouseOver
}
