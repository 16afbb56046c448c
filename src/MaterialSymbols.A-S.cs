namespace SELVILOR.MuiBlazor;

public static partial class MaterialSymbols
{
    /// <summary>
    /// The ligatures the library's own components use that sort before "swap_horizontal_circle",
    /// in the same ordinal order and form as the rest of the class.
    /// </summary>
    public static MaterialSymbol ArrowDropDown { get => new("arrow_drop_down"); }
    public static MaterialSymbol ArrowDropUp { get => new("arrow_drop_up"); }
    public static MaterialSymbol CalendarMonth { get => new("calendar_month"); }
    public static MaterialSymbol Check { get => new("check"); }
    public static MaterialSymbol Clear { get => new("clear"); }
    public static MaterialSymbol Close { get => new("close"); }
    public static MaterialSymbol Error { get => new("error"); }
    public static MaterialSymbol ExpandLess { get => new("expand_less"); }
    public static MaterialSymbol ExpandMore { get => new("expand_more"); }
    public static MaterialSymbol Info { get => new("info"); }
    public static MaterialSymbol LeftPanelClose { get => new("left_panel_close"); }
    public static MaterialSymbol LeftPanelOpen { get => new("left_panel_open"); }
    public static MaterialSymbol Schedule { get => new("schedule"); }
}
