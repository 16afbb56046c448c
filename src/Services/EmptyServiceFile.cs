/*
 * Declares a public class with no members in the Services namespace.
 */
namespace SELVILOR.MuiBlazor.Services;

public class EmptyServiceFile
{
}
