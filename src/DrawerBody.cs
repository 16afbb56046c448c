/*
 * Renders a drawer's body as a div that carries the wf-mui-drawer-body class plus any caller
 * Class, around the child content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class DrawerBody : MuiComponentsBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// A null or whitespace Class is skipped by the condition, so only the base class remains.
	/// </summary>
	private string ClassName
		=> ClassBuilder
			.Create("wf-mui-drawer-body")
			.AddClass(Class, !string.IsNullOrWhiteSpace(Class))
			.Build();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Fixed sequence numbers let Blazor diff the body element across renders.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", ClassName);
		builder.AddContent(2, ChildContent);
		builder.CloseElement();
	}
}
