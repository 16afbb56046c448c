/*
 * Stops the same calling member in the same namespace from subscribing twice, using a set of
 * string identifiers. Both public AddSubscriber overloads reduce to the private one. It builds an
 * identifier from the caller's member name and the namespace of the handler's declaring type,
 * throws if that identifier is already present, and otherwise records it and runs the given
 * action. RemoveSubscriber drops the identifier if it is present and always runs its action.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SELVILOR.MuiBlazor;

public class GateKeeper
{
    public HashSet<string> Subscribers { get; } = new HashSet<string>();

    public void AddSubscriber(EventHandler eventHandler, Action action, [CallerMemberName] string callerName = "")
    {
        AddSubscriber(callerName, eventHandler.Method, action);
    }

    public void AddSubscriber<T>(EventHandler<T> eventHandler, Action action, [CallerMemberName] string callerName = "")
    {
        AddSubscriber(callerName, eventHandler.Method, action);
    }

    /// <summary>
    /// Only the handler's namespace is compared, not the handler itself. For example, a call from
    /// member OnInit with a handler declared in App.Pages gives "OnInit&lt;-&gt;App.Pages", and a
    /// second call from OnInit with any App.Pages handler throws.
    /// </summary>
    private void AddSubscriber(string callerName, MemberInfo method, Action action)
    {
        var callerNamespace = method.DeclaringType?.Namespace;
        var identifier = ConstructIdentifier(callerName, callerNamespace);
        if (Subscribers.Contains(identifier))
            throw new InvalidOperationException(callerName + " has already been subscribed to by [" + callerNamespace + "]");

        // The identifier is recorded before the action runs, so it stays in the set even if the
        // action throws.
        Subscribers.Add(identifier);
        action.Invoke();
    }

    public void RemoveSubscriber(EventHandler eventHandler, Action action, [CallerMemberName] string callerName = "")
    {
        RemoveSubscriber(callerName, eventHandler.Method, action);
    }

    public void RemoveSubscriber<T>(EventHandler<T> eventHandler, Action action, [CallerMemberName] string callerName = "")
    {
        RemoveSubscriber(callerName, eventHandler.Method, action);
    }

    private void RemoveSubscriber(string callerName, MemberInfo method, Action action)
    {
        var identifier = ConstructIdentifier(callerName, method.DeclaringType?.Namespace);
        if (Subscribers.Contains(identifier))
        {
            Subscribers.Remove(identifier);
        }
        // Runs whether or not an identifier was removed.
        action.Invoke();
    }

    /// <summary>
    /// A null namespace adds nothing after the separator, so the result is, for example,
    /// "OnInit&lt;-&gt;".
    /// </summary>
    private static string ConstructIdentifier(string callerName, string? callerNamespace) => callerName + "<->" + callerNamespace;


}
