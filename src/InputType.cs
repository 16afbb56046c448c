/*
 * Wraps an HTML input type name as a value that converts implicitly to its text, with InputTypes
 * offering four ready-made values.
 */
namespace SELVILOR.MuiBlazor;

public readonly record struct InputType(string Value)
{
    public override string ToString() => Value;

    public static implicit operator string(InputType inputType) => inputType.ToString();
}

public static class InputTypes
{
    public static InputType Text => new InputType("text");
    public static InputType Password => new InputType("password");
    public static InputType Hidden => new InputType("hidden");
    public static InputType Tel => new InputType("tel");
}
