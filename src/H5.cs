/*
 * Adds no members; everything comes from TypographyBase.
 */
namespace SELVILOR.MuiBlazor;

public record H5 : TypographyBase
{
}
