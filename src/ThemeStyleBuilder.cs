/*
 * Turns a MuiTheme into one :root block of CSS custom properties: the chosen mode's palette
 * colours, found by reflection, then typography for each text style, layout sizes, z-indexes and
 * drawer widths. BuildCss drives the helpers. Each value goes through AddProperty, which drops
 * null or empty values. Numbers are formatted with the invariant culture, so a locale that writes
 * decimal commas cannot corrupt the CSS.
 */
using System.Globalization;
using System.Reflection;
using System.Text;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Writes a theme as CSS custom properties on :root, named --wf-mui-… in kebab case, which the
/// library's stylesheet reads. Only the palette of the active mode is written, so switching mode
/// swaps every colour at once.
/// </summary>
public static class ThemeStyleBuilder
{
    /// <summary>
    /// Read once for the type: every property of Mode typed ColorCode, so a colour added to Mode is
    /// written without any change here.
    /// </summary>
    private static readonly PropertyInfo[] PaletteProperties = typeof(Mode).GetProperties()
        .Where(x => x.PropertyType == typeof(ColorCode))
        .ToArray();

    public static string BuildCss(MuiTheme theme, bool isDarkMode)
    {
        var css = new StringBuilder(":root {\n");
        Mode mode = isDarkMode ? theme.Dark : theme.Light;
        foreach (var property in PaletteProperties)
        {
            // For example, a property named TextPrimary is written as --wf-mui-text-primary with
            // its hex value.
            AddProperty(css, ToKebabCase(property.Name), ((ColorCode)property.GetValue(mode)!).HexValue);
        }

        var typography = theme.Typography;
        AddTypography(css, "default", typography.Default);
        AddTypography(css, "button", typography.Button);
        // Only the button style writes a text transform, after its other typography values.
        AddProperty(css, "typography-button-text-transform", typography.Button.Transform);
        AddTypography(css, "h1", typography.H1);
        AddTypography(css, "h2", typography.H2);
        AddTypography(css, "h3", typography.H3);
        AddTypography(css, "h4", typography.H4);
        AddTypography(css, "h5", typography.H5);
        AddTypography(css, "h6", typography.H6);

        AddProperty(css, "app-bar-height", theme.LayoutProperties.AppBarHeight.ToPx());
        AddProperty(css, "button-radius", theme.LayoutProperties.ButtonRadius);

        AddProperty(css, "z-index-app-bar", Invariant(theme.ZIndex.AppBar));
        AddProperty(css, "z-index-overlay", Invariant(theme.ZIndex.Overlay));
        AddProperty(css, "z-index-drawer", Invariant(theme.ZIndex.Drawer));
        AddProperty(css, "z-index-snackbar", Invariant(theme.ZIndex.Snackbar));

        AddProperty(css, "drawer-width", theme.Drawer.Width);
        AddProperty(css, "drawer-width-start", theme.Drawer.WidthStart);
        AddProperty(css, "drawer-width-end", theme.Drawer.WidthEnd);

        return css.Append('}').ToString();
    }

    /// <summary>
    /// Only the values that are set are written, so the stylesheet's fallbacks apply to the rest.
    /// </summary>
    private static void AddTypography(StringBuilder css, string name, TypographyBase typography)
    {
        var prefix = $"typography-{name}-";
        AddProperty(css, prefix + "font-size", typography.FontSize);
        AddProperty(css, prefix + "font-weight", Invariant(typography.FontWeight));
        AddProperty(css, prefix + "line-height", Invariant(typography.LineHeight));
        AddProperty(css, prefix + "letter-spacing", typography.LetterSpacing);
        // Skips a null or empty array; the families are joined with a comma and a space, so Roboto
        // and Arial give Roboto, Arial.
        if (typography.FontFamily is { Length: > 0 } families)
        {
            AddProperty(css, prefix + "font-family", string.Join(", ", families));
        }
    }

    private static void AddProperty(StringBuilder css, string name, string? value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            css.Append("  --wf-mui-").Append(name).Append(": ").Append(value).Append(";\n");
        }
    }

    /// <summary>
    /// Null stays null, so AddProperty skips it; otherwise the invariant culture keeps a line
    /// height of 1.5 from becoming 1,5.
    /// </summary>
    private static string? Invariant(IFormattable? value) => value?.ToString(null, CultureInfo.InvariantCulture);

    private static string ToKebabCase(string name)
    {
        var kebab = new StringBuilder();
        foreach (var c in name)
        {
            // No dash goes before the first letter, so BackgroundGray becomes background-gray.
            // Each capital starts a new word, so RGB becomes r-g-b.
            if (char.IsUpper(c) && kebab.Length > 0)
            {
                kebab.Append('-');
            }

            kebab.Append(char.ToLowerInvariant(c));
        }

        return kebab.ToString();
    }
}
