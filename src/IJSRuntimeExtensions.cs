/*
 * Wraps IJSRuntime calls so that an exception becomes a false success flag instead of propagating.
 * The value-returning form yields (true, result) on success or (false, fallbackValue) on failure.
 * The overload without a fallback passes default for TValue, and the void form returns only the
 * flag.
 */
using Microsoft.JSInterop;

using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

public static class IJSRuntimeExtensions
{
    /// <summary>
    /// The DynamicallyAccessedMembers annotation matches the one on IJSRuntime.InvokeAsync, so
    /// trimming keeps the members needed to deserialize TValue.
    /// </summary>
    public static async ValueTask<(bool, TValue)> InvokeAsyncWithErrorHandling<[DynamicallyAccessedMembers(
            DynamicallyAccessedMemberTypes.PublicProperties |
            DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.PublicConstructors)] TValue>(this IJSRuntime jsRuntime, TValue fallbackValue,
        string identifier, CancellationToken cancellationToken, params object[] args)
    {
        try
        {
            var result = await jsRuntime.InvokeAsync<TValue>(identifier, cancellationToken, args);
             
            return (true, result);
        }
        catch (Exception)
        {
            // Every exception ends here, including cancellation through cancellationToken, and the
            // caller cannot tell which failure happened.
            return (false, fallbackValue);
        }
    }

    public static async ValueTask<(bool, TValue)> InvokeAsyncWithErrorHandling<[DynamicallyAccessedMembers(
            DynamicallyAccessedMemberTypes.PublicProperties |
            DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.PublicConstructors)] TValue>(this IJSRuntime jsRuntime, string identifier,
        CancellationToken cancellationToken, params object[] args)
    {
        // default is null for reference types and zero-like for value types, so only the flag
        // tells a failure apart from a genuine default result.
        return await InvokeAsyncWithErrorHandling<TValue>(jsRuntime, default, identifier, cancellationToken, args);
    }

    public static async ValueTask<bool> InvokeVoidAsyncWithErrorHandling(this IJSRuntime jsRuntime, string identifier,
        CancellationToken cancellationToken, params object[] args)
    {
        try
        {
            await jsRuntime.InvokeVoidAsync(identifier, cancellationToken, args);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
