using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Values are compared against KeyboardEvent key names. They are constants, so they are usable in
/// switch cases.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public static class Keys
{
    /// <summary>
    ///     Represents the Tab key on the keyboard, used for navigating between elements.
    /// </summary>
    public const string Tab = "Tab";

    /// <summary>
    ///     Represents the Enter key on the keyboard, typically used for confirming actions.
    /// </summary>
    public const string Enter = "Enter";

    /// <summary>
    ///     Represents the Space bar key on the keyboard, often used for toggling actions. Its key name
    ///     is a single space character; "Space" is only its code.
    /// </summary>
    public const string Space = " ";

    /// <summary>
    ///     Represents the Escape key on the keyboard, used for canceling or closing actions.
    /// </summary>
    public const string Escape = "Escape";

    /// <summary>
    ///     Represents the Down Arrow key on the keyboard, used for navigation downwards.
    /// </summary>
    public const string ArrowDown = "ArrowDown";

    /// <summary>
    ///     Represents the Up Arrow key on the keyboard, used for navigation upwards.
    /// </summary>
    public const string ArrowUp = "ArrowUp";
}
