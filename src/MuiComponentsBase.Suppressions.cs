using System.Diagnostics.CodeAnalysis;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Makes the class abstract and suppresses two analyzer rules for it.
/// </summary>
[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
[SuppressMessage("Roslynator", "RCS1018:Dont add default access modifier")]
public abstract partial class MuiComponentsBase
{
}
