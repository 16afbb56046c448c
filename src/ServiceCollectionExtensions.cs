using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

using SELVILOR.MuiBlazor;

namespace SELVILOR.MuiBlazor;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// TryAdd keeps any registration the app made first, so this can be called after custom
    /// overrides.
    /// </summary>
    public static IServiceCollection AddMuiBlazor(
        this IServiceCollection services)
    {
        services.TryAddScoped<SnackbarConfiguration>();
        services.TryAddScoped(_ => TimeProvider.System);
        
        services.TryAddScoped<IPopoverService, PopoverService>();
        services.TryAddScoped<ISlidingPanelService, SlidingPanelService>();
        services.TryAddScoped<IWindowResizeService, WindowResizeService>();
        services.TryAddScoped<IDialogService, DialogService>();
        services.TryAddScoped<ISnackbarService, SnackbarService>();
        services.TryAddScoped<IFocusTrapService, FocusTrapService>();

        // This registers a separate PopoverService instance from the IPopoverService one within
        // the same scope.
        services.TryAddScoped<ITimerHandler<PopoverHolder>, PopoverService>();

        return services;
    }
}
