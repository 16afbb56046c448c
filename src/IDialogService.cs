/*
 * Declares the dialog contract: callers show a message box or a component dialog and get a
 * DialogReference back, which they later pass to Close. Dialogs and OnUpdated are internal, so
 * only code in this assembly can read or subscribe to them.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public interface IDialogService
{
    internal IEnumerable<DialogReference> Dialogs { get; }

    internal event Action OnUpdated;

    /// <summary>
    /// With no captions given, the buttons read "Ok" and "Cancel".
    /// </summary>
    Task<DialogReference> ShowMessageBox(string title, string message, string okButtonText = "Ok", string cancelButtonText = "Cancel");
    Task<DialogReference> ShowDialog<TComponent>(RenderFragment contentFragment) where TComponent : ComponentBase;
    Task<DialogReference> ShowDialog<TComponent>() where TComponent : ComponentBase;
    void Close(DialogReference dialog);
}
