/*
 * Groups one typography settings object per text role, each created with its defaults, so no role
 * starts null; a caller replaces a role only when creating the record.
 */
namespace SELVILOR.MuiBlazor;

public sealed record Typography
{
    public DefaultTypography Default { get; init; } = new();
    public ButtonTypography Button { get; init; } = new();
    public H1 H1 { get; init; } = new();
    public H2 H2 { get; init; } = new();
    public H3 H3 { get; init; } = new();
    public H4 H4 { get; init; } = new();
    public H5 H5 { get; init; } = new();
    public H6 H6 { get; init; } = new();
}
