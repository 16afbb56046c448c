namespace SELVILOR.MuiBlazor;

/// <summary>
/// MultiBrowse is the default value, being first.
/// </summary>
public enum CarouselLayout
{
    /// <summary>
    ///     Items are added and sized by number of items visible can be changed
    /// </summary>
    MultiBrowse,

    /// <summary>
    ///     Items are sized to fit in multiBrowse <see cref="ViewPortSizes" />
    /// </summary>
    Uncontained
}
