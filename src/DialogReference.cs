/*
 * Pairs a dialog's content with a task that completes when Close runs. Close also asks the service
 * to remove the dialog.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace SELVILOR.MuiBlazor;

public class DialogReference(RenderFragment fragment, IDialogService dialogService)
{
    public RenderFragment Content { get; } = fragment;
    private readonly TaskCompletionSource<bool?> _resultCompletion = new();

    public Task<bool?> Result => _resultCompletion.Task;

    public void Close(bool? result = null)
    {
        // TrySetResult keeps the first result, so a second Close does not throw.
        _resultCompletion.TrySetResult(result);
        dialogService.Close(this);
    }
}
