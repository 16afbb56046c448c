/*
 * Typography levels: six headings, two subtitles and two body styles. H1 is the default value.
 */
namespace SELVILOR.MuiBlazor;

public enum Typo
{
    H1,
    H2,
    H3,
    H4,
    H5,
    H6,
    Subtitle1,
    Subtitle2,
    Body1,
    Body2
}
