/*
 * Renders a button that shows one of two material symbols and switches between them on each click.
 * It reports the new state through ToggledChanged, so a parent can bind Toggled both ways.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class ToggleIconButton : MuiComponentsBase
    {
        [Parameter]
        [EditorRequired]
        public required MaterialSymbol Icon { get; set; }

        [Parameter]
        [EditorRequired]
        public required MaterialSymbol ToggledIcon { get; set; }

        [Parameter]
        public bool Toggled { get; set; }

        [Parameter]
        public EventCallback<bool> ToggledChanged { get; set; }

        [Parameter]
        public string? AriaLabel { get; set; }

        [Parameter]
        public Size Size { get; set; } = Sizes.Medium;

        private string ClassName => ClassBuilder.Create("wf-mui-icon pointer material-symbols-outlined")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .AddClass($"wf-mui-icon-{this.Size.ToString().ToLower()}")
            .Build();

        /// <summary>
        /// The local flag flips first, so this component's next render shows the new icon, and then
        /// the parent gets the new value.
        /// </summary>
        private async Task OnClickHandler()
        {
            Toggled = !Toggled;
            await ToggledChanged.InvokeAsync(Toggled);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "type", "button");
            __builder.AddAttribute(2, "class", ClassName);
            __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
            __builder.AddEventStopPropagationAttribute(4, "onclick", true);
            // Lowercased so assistive tools read true or false for the pressed state.
            __builder.AddAttribute(5, "aria-pressed", Toggled.ToString().ToLowerInvariant());
            __builder.AddAttribute(6, "aria-label", AriaLabel);
            // The two icons use different sequence numbers, so the diff treats a switch as
            // replacing the content rather than updating it.
            if (Toggled)
            {
                __builder.AddContent(7, ToggledIcon);
            }
            else
            {
                __builder.AddContent(8, Icon);
            }
            __builder.CloseElement();
        }
    }
}
