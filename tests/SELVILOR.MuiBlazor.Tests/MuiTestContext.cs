using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

/// <summary>
/// A bUnit context joined as an app joins the library: the real services of AddMuiBlazor and
/// AddMuiTheme, and bUnit's JS interop in loose mode for the browser. It is disposed
/// asynchronously, since PopoverService is only IAsyncDisposable.
/// </summary>
public abstract class MuiTestContext : BunitContext, IAsyncLifetime
{
    protected MuiTestContext(MuiTheme? theme = null)
    {
        Services.AddMuiBlazor();
        if (theme is null)
        {
            Services.AddMuiTheme();
        }
        else
        {
            Services.AddMuiTheme(theme);
        }
        JSInterop.Mode = JSRuntimeMode.Loose;
        // Renders that follow timers and background work get room on a busy machine.
        DefaultWaitTimeout = TimeSpan.FromSeconds(5);
    }

    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();
}
