/*
 * Exposes the shown snackbars and their configuration. Add takes a message with optional severity,
 * variant, key and click action, and OnSnackbarsUpdated is declared beside Add and Clear.
 */
namespace SELVILOR.MuiBlazor;

public interface ISnackbarService
{
    IEnumerable<Snackbar> ShownSnackbars { get; }

    SnackbarConfiguration Configuration { get; }

    event Action OnSnackbarsUpdated;

    void Add(string message, Severity severity = Severity.Normal, Variant? variant = null, string? key = null, Action? onClick = null);
    void Clear();
}
