/*
 * Declares five optional font settings that the typography records inherit, each null unless set
 * at creation; FontFamily takes several strings rather than one.
 */
namespace SELVILOR.MuiBlazor;

public abstract record TypographyBase
{
    public virtual string? FontSize { get; init; }
    public virtual int? FontWeight { get; init; }
    public virtual decimal? LineHeight { get; init; }
    public virtual string? LetterSpacing { get; init; }
    public virtual string[]? FontFamily { get; init; }
}


/// <summary>
/// These overrides repeat the base declarations, so values default and behave the same.
/// </summary>
public record DefaultTypography : TypographyBase
{
    public override string? FontSize { get; init; }
    public override int? FontWeight { get; init; }
    public override decimal? LineHeight { get; init; }
    public override string? LetterSpacing { get; init; }
    public override string[]? FontFamily { get; init; }
}
