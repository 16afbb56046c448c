/*
 * Named viewport width ranges in pixels. Breakpoints Xs through Xxl cover 0 up to int.MaxValue
 * with no gaps or overlaps, each Maximum one below the next Minimum. The device entries set
 * Minimum and Maximum to a single width.
 */
namespace SELVILOR.MuiBlazor;

public record struct ViewPortWidth(int Minimum, int Maximum);

public static class ViewPortSizes
{
    /// <summary>
    /// These are static fields rather than properties, so there is one shared value per process,
    /// and an assignment anywhere changes it for every reader.
    /// </summary>
    public static ViewPortWidth Xs = new ViewPortWidth(0, 599);
    public static ViewPortWidth Sm = new ViewPortWidth(600, 959);
    public static ViewPortWidth Md = new ViewPortWidth(960, 1279);
    public static ViewPortWidth Lg = new ViewPortWidth(1280, 1919);
    public static ViewPortWidth Xl = new ViewPortWidth(1920, 2559);
    /// <summary>
    /// The upper bound is int.MaxValue, so any width of 2560 or more falls in Xxl.
    /// </summary>
    public static ViewPortWidth Xxl = new ViewPortWidth(2560, int.MaxValue);

    /// <summary>
    /// Device entries are single widths that fall inside a breakpoint: 375 lies in Xs, 667 and 768
    /// in Sm, and 1024 in Md.
    /// </summary>
    public static ViewPortWidth PortraitPhone = new ViewPortWidth(375, 375);
    public static ViewPortWidth LandscapePhone = new ViewPortWidth(667, 667);
    public static ViewPortWidth PortraitTablet = new ViewPortWidth(768, 768);
    public static ViewPortWidth LandscapeTablet = new ViewPortWidth(1024, 1024);
}
