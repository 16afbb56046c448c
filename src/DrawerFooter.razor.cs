/*
 * Renders a footer element holding the child content, with fixed drawer-footer classes plus any
 * caller-supplied Class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class DrawerFooter : MuiComponentsBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
	
	/// <summary>
	/// Class is appended only when it has non-whitespace text, so null or blank adds nothing.
	/// </summary>
	private string ClassName
		=> ClassBuilder
			.Create("wf-mui-drawer-footer panel-footer")
			.AddClass(Class, !string.IsNullOrWhiteSpace(Class))
			.Build();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "footer");
		builder.AddAttribute(1, "class", ClassName);
		builder.AddContent(2, ChildContent);
		builder.CloseElement();
	}
}
