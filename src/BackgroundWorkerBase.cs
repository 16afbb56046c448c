namespace SELVILOR.MuiBlazor;

internal abstract class BackgroundWorkerBase : IDisposable
{
    private Task? _executeTask;
    private CancellationTokenSource? _stoppingCancellationTokenSource;

    /// <summary>
    /// The token given here is cancelled by StopAsync, by Dispose, or by the token passed to
    /// StartAsync.
    /// </summary>
    protected abstract Task ExecuteAsync(CancellationToken stoppingToken);

    // This will be null on construction, and invoked to indicate an implementation is starting
    // Services that need to wait for an implementation to start, may await on it
    public virtual Task ExecuteTask { get { return _executeTask; } }


    // Starts the BackgroundService
    // Place custom start logic inside ExecuteAsync(CancellationToken stoppingToken)
    // Or if you want to do some explicit "starting" logic, override this method
    public virtual Task StartAsync(CancellationToken cancellationToken = default)
    {
        // Create a linked token so we can trigger cancellation outside of this token's cancellation
        _stoppingCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        // Store the task we're executing
        _executeTask = ExecuteAsync(_stoppingCancellationTokenSource.Token);

        // If the task is completed then return it, this will bubble cancellation and failure to the caller
        if (_executeTask.IsCompleted)
        {
            return _executeTask;
        }

        // Otherwise it's running
        return Task.CompletedTask;
    }

    // Stops the BackgroundService
    // Place custom stop logic inside ExecuteAsync(CancellationToken stoppingToken)
    // Or if you want to do some explicit "stopping" logic, override this method
    public virtual async Task StopAsync(CancellationToken cancellationToken)
    {
        // Stop called without start
        if (_executeTask == null)
        {
            return;
        }

        // Cancel runs registered callbacks, which may throw; the finally block still waits for the
        // task.
        try
        {
            // Signal cancellation to the executing method
            _stoppingCancellationTokenSource!.Cancel();
        }
        finally
        {
            // Wait until whatever completes first, the original task completing or the caller's token being cancelled.
            // This won't cancel the execution of the inner task, but it will allow the outer service to stop gracefully
            var taskCompletionSource = new TaskCompletionSource<object>();
            // Disposing the registration on return stops a late cancellation of the caller's token
            // from touching the completion source.
            await using CancellationTokenRegistration registration = cancellationToken.Register(
                static x => ((TaskCompletionSource<object>)x).SetCanceled(CancellationToken.None),
                taskCompletionSource);

            // WhenAny does not rethrow, so a fault or cancellation of the executing task is never
            // surfaced by StopAsync.
            await Task.WhenAny(_executeTask, taskCompletionSource.Task).ConfigureAwait(false);
        }
    }

    // To not create a dependency on the base lib
    public virtual void Dispose() => _stoppingCancellationTokenSource?.Cancel();
}
