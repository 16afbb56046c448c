/*
 * Extends the shared typography settings with a Transform value that defaults to "uppercase".
 */
namespace SELVILOR.MuiBlazor;

public record ButtonTypography : TypographyBase
{
    public string Transform { get; init; } = "uppercase";
}
