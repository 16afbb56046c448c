using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Adds nothing beyond the part in MuiComponentsBase.cs.
/// </summary>
[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
[SuppressMessage("Roslynator", "RCS1018:Dont add default access modifier")]
public abstract partial class MuiComponentsBase
{
}
