/*
 * A separate record type that adds nothing to the inherited typography settings.
 */
namespace SELVILOR.MuiBlazor;

public record H1 : TypographyBase;
