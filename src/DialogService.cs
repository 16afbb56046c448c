/*
 * Keeps the list of open dialogs for one service instance and tells listeners through OnUpdated
 * whenever it changes. Every show path ends in the fragment overload of ShowDialog, which wraps
 * the fragment in a DialogReference, appends it and raises the event. Close removes it and raises
 * the event again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Implements the functionality of the <see cref="IDialogService" /> interface. This class provides methods to open a dialog, update an existing dialog,
/// and close a dialog.
/// </summary>
public sealed record DialogService : IDialogService
{
    /// <inheritdoc />
    public IEnumerable<DialogReference> Dialogs => _dialogs;
    /// <summary>
    /// Raised after every add and every close, even a close of a dialog that is not in the list, so
    /// subscribers should re-read Dialogs.
    /// </summary>
    public event Action? OnUpdated;
    private readonly List<DialogReference> _dialogs = new();
    public Task<DialogReference> ShowMessageBox(string title, string message, string okButtonText = "Ok", string cancelButtonText = "Cancel")
    {
        return ShowDialog<MessageBox>(MessageBox.CreateMessageBox(title, message, okButtonText, cancelButtonText));
    }

    /// <inheritdoc />
    public Task<DialogReference> ShowDialog<TComponent>() where TComponent : ComponentBase
    {
        // Builds a fragment that holds one TComponent with no parameters; it can be static because
        // it captures only the type parameter.
        static void Fragment(RenderTreeBuilder builder)
        {
            builder.OpenComponent(sequence: 0, typeof(TComponent));
            builder.CloseComponent();
        }

        return ShowDialog<TComponent>(Fragment);
    }

    /// <inheritdoc />
    public Task<DialogReference> ShowDialog<TComponent>(RenderFragment contentFragment) where TComponent : ComponentBase
    {
        // The reference is given this service instance along with its content.
        var dialogRef = new DialogReference(contentFragment, this);

        _dialogs.Add(dialogRef);
        OnUpdated?.Invoke();

        // The task is already completed, and the dialog is in the list before the caller receives
        // the reference.
        return Task.FromResult(dialogRef);
    }

    /// <inheritdoc />
    public void Close(DialogReference dialog)
    {
        _dialogs.Remove(dialog);
        OnUpdated?.Invoke();
    }
}
