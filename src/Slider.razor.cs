/*
 * Renders a range input whose shown value is always Value snapped to the grid of Step-sized
 * increments from Min, held inside Min and Max. SliderScale does the numeric work: OnParametersSet
 * validates the bounds before anything uses them, CurrentValue snaps Value for display, and
 * HandleInput parses, snaps and compares each input event before assigning Value and notifying.
 * Numbers cross to and from the browser in invariant-culture form.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Slider : MuiInputBase<double>
{
    [Parameter] public string Id { get; set; } = $"wf-mui-slider-{Guid.NewGuid():N}";
    [Parameter] public double Min { get; set; }
    [Parameter] public double Max { get; set; } = 100;
    [Parameter] public double Step { get; set; } = 1;
    [Parameter] public Func<double, string>? ValueText { get; set; }

    /// <summary>
    /// Value itself may be off the grid or out of range; everything rendered or compared uses this
    /// snapped copy.
    /// </summary>
    private double CurrentValue => SliderScale.Normalize(Value, Min, Max, Step);

    private Dictionary<string, object?> ControlAttributes => MaterialInputAttributes.Create(UserAttributes, Label, ValidationAriaDescribedBy, ValueText?.Invoke(CurrentValue));
    private string ClassName => ClassBuilder.Create("wf-mui-slider")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass("wf-mui-slider-disabled", Disabled)
        .Build();

    protected override void OnParametersSet()
    {
        // Runs before base so bad bounds throw before a render reaches Normalize, where Step is a
        // divisor; a step of 0 is rejected here because continuousAllowed is left false.
        SliderScale.Validate(Min, Max, Step);
        base.OnParametersSet();
    }

    private async Task HandleInput(ChangeEventArgs args)
    {
        if (Disabled || ReadOnly || !SliderScale.TryParse(args, out double result)) return;
        result = SliderScale.Normalize(result, Min, Max, Step);
        // A movement that snaps back to the current grid point changes nothing and raises no
        // notification.
        if (result == CurrentValue) return;
        Value = result;
        await NotifyValueChangedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
__builder.OpenElement(0, "div");
__builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
__builder.AddAttribute(2, "class", ClassName);
__builder.AddAttribute(3, "style", Style);
    if (!string.IsNullOrWhiteSpace(Label))
{
__builder.OpenElement(4, "label");
__builder.AddAttribute(5, "for", Id);
__builder.AddContent(6, Label);
__builder.CloseElement();
}
__builder.OpenElement(7, "input");
__builder.AddMultipleAttributes(8, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(ControlAttributes));
__builder.AddAttribute(9, "id", Id);
__builder.AddAttribute(10, "type", "range");
__builder.AddAttribute(11, "min", SliderScale.Format(Min));
__builder.AddAttribute(12, "max", SliderScale.Format(Max));
__builder.AddAttribute(13, "step", SliderScale.Format(Step));
__builder.AddAttribute(14, "value", SliderScale.Format(CurrentValue));
// HTML ignores readonly on range inputs, so a read-only slider is disabled to keep it from moving.
__builder.AddAttribute(15, "disabled", Disabled || ReadOnly);
__builder.AddAttribute(16, "aria-readonly", ReadOnly.ToString().ToLowerInvariant());
__builder.AddAttribute(17, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
__builder.AddAttribute(18, "oninput", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HandleInput));
__builder.CloseElement();
__builder.AddMarkupContent(19, "\n    ");
__builder.AddContent(20, ValidationErrorContent);
__builder.CloseElement();
    }
}

internal static class SliderScale
{
    /// <summary>
    /// "G" with the invariant culture always uses a period as the decimal separator, the form HTML
    /// numeric attributes expect.
    /// </summary>
    internal static string Format(double value) => value.ToString("G", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// With continuousAllowed a step of 0 passes too, for a slider that then does not snap.
    /// </summary>
    internal static void Validate(double min, double max, double step, bool continuousAllowed = false)
    {
        if (!double.IsFinite(min) || !double.IsFinite(max) || max <= min)
            throw new ArgumentException("Slider bounds must be finite and Max must exceed Min.");
        if (!double.IsFinite(step) || step < 0 || (step == 0 && !continuousAllowed)) throw new ArgumentOutOfRangeException(nameof(step), "Step must be finite and positive.");
    }

    internal static double Normalize(double value, double min, double max, double step)
    {
        if (!double.IsFinite(value)) return min;
        // The ratio is nudged up one ulp before flooring: Min 0, Max 0.3, Step 0.1 gives
        // 2.9999999999999996, the nudge lands on 3, so three steps are allowed. When Max is off
        // the grid the last grid point is the top, so Min 0, Max 10, Step 3 tops out at 9.
        double maxSteps = Math.Floor(Math.BitIncrement((max - min) / step));
        double steps = Math.Min(RoundStepIndex(Math.Clamp(value, min, max), min, step), maxSteps);
        // The final clamp absorbs product error: 3 × 0.1 is 0.30000000000000004, clamped back to
        // 0.3.
        return Math.Clamp(min + steps * step, min, max);
    }

    private static double RoundStepIndex(double value, double min, double step)
    {
        double index = (value - min) / step;
        if (index == Math.Truncate(index)) return index;
        double midpoint = Math.Floor(index) + 0.5;
        // Estimates the division's rounding error from the operands' ulps, capped at 1e-12, and
        // treats an index that close to a half as exactly a half so AwayFromZero rounds it up. Min
        // 0, Step 0.1, value 0.15 gives 1.4999999999999998, snapped to 1.5, rounded to 2, giving
        // 0.2 rather than 0.1.
        double tolerance = Math.Min((Ulp(value) + Ulp(min) + Math.Abs(index) * Ulp(step)) / step + Ulp(index), 1e-12);
        if (Math.Abs(index - midpoint) <= tolerance) index = midpoint;
        return Math.Round(index, MidpointRounding.AwayFromZero);
    }

    private static double Ulp(double value)
    {
        value = Math.Abs(value);
        double next = Math.BitIncrement(value);
        return double.IsFinite(next) ? next - value : value - Math.BitDecrement(value);
    }

    /// <summary>
    /// A null event value becomes an empty string and fails to parse; "NaN" and "Infinity" parse
    /// but are refused by the finiteness check.
    /// </summary>
    internal static bool TryParse(ChangeEventArgs args, out double value) =>
        double.TryParse(Convert.ToString(args.Value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) && double.IsFinite(value);
}
