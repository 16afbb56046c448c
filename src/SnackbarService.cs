using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Holds the snackbars of one user, oldest first, under the rules of its configuration. Every
/// change raises OnSnackbarsUpdated, which the SnackbarProvider renders.
/// </summary>
public class SnackbarService : ISnackbarService, IDisposable
{
    private readonly List<Snackbar> _snackbars = [];
    private readonly NavigationManager _navigationManager;

    public SnackbarService(SnackbarConfiguration configuration, NavigationManager navigationManager)
    {
        Configuration = configuration;
        _navigationManager = navigationManager;
        if (Configuration.ClearOnNavigation)
        {
            _navigationManager.LocationChanged += OnLocationChanged;
        }
    }

    public SnackbarConfiguration Configuration { get; }

    public IEnumerable<Snackbar> ShownSnackbars
    {
        get
        {
            lock (_snackbars)
            {
                return _snackbars.ToArray();
            }
        }
    }

    public event Action? OnSnackbarsUpdated;

    /// <summary>
    /// A key already shown is not added again, since the provider keys its elements by Key; with
    /// PreventDuplicates neither is a message already shown. Past MaxDisplayedSnackbars the oldest
    /// goes.
    /// </summary>
    public void Add(string message, Severity severity = Severity.Normal, Variant? variant = null, string? key = null, Action? onClick = null)
    {
        var snackbar = new Snackbar(message, severity, variant, Configuration, key)
        {
            IsClickable = onClick is not null,
        };

        lock (_snackbars)
        {
            if (_snackbars.Any(x => x.Key == snackbar.Key)
                || (Configuration.PreventDuplicates && _snackbars.Any(x => x.Message == message)))
            {
                return;
            }

            snackbar.OnClick += (_, _) => onClick?.Invoke();
            snackbar.OnClose += (_, closed) => Remove(closed);
            _snackbars.Add(snackbar);
            while (_snackbars.Count > Math.Max(Configuration.MaxDisplayedSnackbars, 0))
            {
                _snackbars.RemoveAt(0);
            }
        }

        OnSnackbarsUpdated?.Invoke();
    }

    public void Clear()
    {
        lock (_snackbars)
        {
            _snackbars.Clear();
        }

        OnSnackbarsUpdated?.Invoke();
    }

    private void Remove(Snackbar snackbar)
    {
        lock (_snackbars)
        {
            if (!_snackbars.Remove(snackbar))
            {
                return;
            }
        }

        OnSnackbarsUpdated?.Invoke();
    }

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => Clear();

    public void Dispose()
    {
        _navigationManager.LocationChanged -= OnLocationChanged;
        GC.SuppressFinalize(this);
    }
}
