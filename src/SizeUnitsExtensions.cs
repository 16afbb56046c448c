namespace SELVILOR.MuiBlazor;

public static class SizeUnitsExtensions
{
	public static string ToPx(this int value) => $"{value}px";
	/// <summary>
	/// A null value gives an empty string rather than a unit, so unset sizes leave the CSS value
	/// blank.
	/// </summary>
	public static string ToPx(this int? value) => value.HasValue ? value.Value.ToPx() : string.Empty;

	public static string ToRem(this int value) => $"{value}rem";
	public static string ToRem(this int? value) => value.HasValue ? value.Value.ToRem() : string.Empty;

	public static string ToEm(this int value) => $"{value}em";
	public static string ToEm(this int? value) => value.HasValue ? value.Value.ToEm() : string.Empty;

	public static string ToMs(this int value) => $"{value}ms";
	public static string ToMs(this int? value) => value.HasValue ? value.Value.ToMs() : string.Empty;

	/// <summary>
	/// The double is formatted with the invariant culture, so 1.5 renders as "1.5ms" whatever the
	/// server's culture; CSS takes no decimal comma.
	/// </summary>
	public static string ToMs(this double value) => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"{value}ms");
	public static string ToMs(this double? value) => value.HasValue ? value.Value.ToMs() : string.Empty;
}
