using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// The parts of an autocomplete input, one element reference each. InputAutoCompleteElements takes
/// the parts' names from these members; nothing renders an autocomplete yet, so it holds no
/// behaviour.
/// </summary>
public class MuiInputAutocompleteView<T>
{
    public ElementReference LoadingSpinner { get; set; }
    public ElementReference Overlay { get; set; }
    public ElementReference SearchField { get; set; }
    public ElementReference DropDownSymbol { get; set; }
    public ElementReference ClearSymbol { get; set; }
    public ElementReference ResultView { get; set; }
    public ElementReference HelpView { get; set; }
    public ElementReference NotFoundView { get; set; }
    public ElementReference Label { get; set; }
    public ElementReference AdornmentText { get; set; }
    public ElementReference AddView { get; set; }
    public ElementReference ErrorMessage { get; set; }
    public ElementReference InputWrapper { get; set; }
    public ElementReference HelperText { get; set; }
}
