using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Adds nothing beyond MuiComponentBase.
/// </summary>
[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
[SuppressMessage("Roslynator", "RCS1018:Dont add default access modifier")]
public abstract class MuiComponentsBase : MuiComponentBase
{
}
