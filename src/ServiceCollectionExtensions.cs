using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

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

    /// <summary>
    /// Registers the default theme. Scoped, since SetLayoutMode changes it for one user only.
    /// </summary>
    public static IServiceCollection AddMuiTheme(this IServiceCollection services)
    {
        services.TryAddScoped<MuiTheme>();

        return services;
    }

    /// <summary>
    /// Registers the app's own theme. Each user gets a copy, so one user's dark mode does not
    /// change another's.
    /// </summary>
    public static IServiceCollection AddMuiTheme(this IServiceCollection services, MuiTheme theme)
    {
        services.TryAddScoped(_ => theme with { });

        return services;
    }

    /// <summary>
    /// Registers an app's own theme type, to be injected in MuiTheme's place where the app needs
    /// it.
    /// </summary>
    public static IServiceCollection BindCustomTheme<T>(this IServiceCollection services)
        where T : class
    {
        services.TryAddScoped<T>();

        return services;
    }
}
