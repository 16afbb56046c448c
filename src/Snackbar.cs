/*
 * Carries one snackbar's message, severity, optional variant, configuration and key, plus a
 * settable IsClickable flag. Close and Click raise OnClose and OnClick with a null sender and the
 * snackbar as argument, and do nothing when no handler is attached.
 */
namespace SELVILOR.MuiBlazor;

public sealed record Snackbar
{
    public readonly string Message;

    public readonly string Key;
    
    public readonly Severity Severity;

    public readonly Variant? Variant;
    
    public readonly SnackbarConfiguration? Configuration;

    public bool IsClickable { get; set; }

    public Snackbar(string message, Severity severity, Variant? variant = null, SnackbarConfiguration? configuration = null, string? key = null)
    {
        Message = message;
        Configuration = configuration;
        Severity = severity;
        Variant = variant;
        // Without a given key, a new Guid makes the key unique to this snackbar.
        Key = key ?? $"snackbar-{Guid.NewGuid()}";
    }

    public event EventHandler<Snackbar> OnClose;
    
    public void Close()
    {
        OnClose?.Invoke(null, this);
    }
    
    public event EventHandler<Snackbar> OnClick;
    
    public void Click()
    {
        OnClick?.Invoke(null, this);
    }
}
