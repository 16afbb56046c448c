/*
 * Supplies string keys equal to member names of MuiInputAutocompleteView, taken with nameof, so
 * renaming a member there changes its key here too. The string type argument only closes the
 * generic type for nameof and does not change any name.
 */
namespace SELVILOR.MuiBlazor
{
    internal static class InputAutoCompleteElements
    {
        public static string LoadingSpinner => nameof(MuiInputAutocompleteView<string>.LoadingSpinner);
        public static string Overlay => nameof(MuiInputAutocompleteView<string>.Overlay);
        public static string SearchField => nameof(MuiInputAutocompleteView<string>.SearchField);
        public static string DropDownSymbol => nameof(MuiInputAutocompleteView<string>.DropDownSymbol);
        public static string ClearSymbol => nameof(MuiInputAutocompleteView<string>.ClearSymbol);
        public static string ResultView => nameof(MuiInputAutocompleteView<string>.ResultView);

        /// <summary>
        /// Keys each result row by its index, appended to the ResultView name: index 2 gives
        /// "ResultView-Item2".
        /// </summary>
        public static string ResultViewItem(int index) =>
            $"{nameof(MuiInputAutocompleteView<string>.ResultView)}-Item{index}";

        public static string HelpView => nameof(MuiInputAutocompleteView<string>.HelpView);
        public static string NotFoundView => nameof(MuiInputAutocompleteView<string>.NotFoundView);
        public static string Label => nameof(MuiInputAutocompleteView<string>.Label);
        public static string AdornmentText => nameof(MuiInputAutocompleteView<string>.AdornmentText);
        public static string AddView => nameof(MuiInputAutocompleteView<string>.AddView);
        public static string ErrorMessage => nameof(MuiInputAutocompleteView<string>.ErrorMessage);
        public static string InputWrapper => nameof(MuiInputAutocompleteView<string>.InputWrapper);
        public static string HelperText => nameof(MuiInputAutocompleteView<string>.HelperText);
    }
}
