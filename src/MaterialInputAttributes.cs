/*
 * Builds the attribute dictionary for the inner input control. Only the listed accessibility and
 * form attributes are copied from the caller's set, matched without regard to case. An aria-label
 * is then filled in from the label, aria-valuetext is overridden, and validation text is appended
 * to aria-describedby.
 */
namespace SELVILOR.MuiBlazor;

internal static class MaterialInputAttributes
{
    private static readonly HashSet<string> ControlAttributeNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "aria-label",
        "aria-labelledby",
        "aria-describedby",
        "aria-description",
        "aria-details",
        "aria-keyshortcuts",
        "aria-valuetext",
        "name",
        "title",
        "autocomplete",
        "inputmode"
    };

    internal static Dictionary<string, object> Create(
        Dictionary<string, object> attributes,
        string label,
        string? validationDescription = null,
        string? valueText = null)
    {
        var result = attributes
            .Where(pair => ControlAttributeNames.Contains(pair.Key))
            .ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);

        // An aria-label supplied by the caller wins, and a blank label adds none.
        if (!result.ContainsKey("aria-label") && !string.IsNullOrWhiteSpace(label))
        {
            result["aria-label"] = label;
        }

        if (valueText is not null)
        {
            result["aria-valuetext"] = valueText;
        }

        if (validationDescription is not null)
        {
            result.TryGetValue("aria-describedby", out var existingDescription);
            // Existing ids are kept and the validation id is appended after a space. With none,
            // the lookup yields null and Trim drops the leading space, so the result is either
            // "hint err" or "err".
            result["aria-describedby"] = $"{existingDescription} {validationDescription}".Trim();
        }

        return result;
    }
}
