/*
 * Checks the form inputs: when values are committed, read-only handling, value clamping and
 * snapping, rejection of bad parameters, and display of validation messages from an EditForm.
 * Model supplies two data-annotation rules for the validation test.
 */
using System.ComponentModel.DataAnnotations;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class InputTests : MuiTestContext
{
    /// <summary>
    /// Name starts as x, so Required holds until the field is cleared. Accepted starts false, which
    /// fails the true-to-true Range rule on submit.
    /// </summary>
    public sealed class Model
    {
        [Required(ErrorMessage = "Name is required.")]
        public string? Name { get; set; } = "x";

        [Range(typeof(bool), "true", "true", ErrorMessage = "Accept the terms.")]
        public bool Accepted { get; set; }
    }

    [Fact]
    public void TextField_commits_on_blur_or_on_each_input_with_Immediate()
    {
        var values = new List<string?>();
        var cut = Render<TextField<string>>(p => p
            .Add(x => x.Label, "Name")
            .Add(x => x.Placeholder, "Your name")
            .Add(x => x.Required, true)
            .Add(x => x.InputType, InputTypes.Password)
            .Add(x => x.ValueChanged, v => values.Add(v)));
        var input = cut.Find("input");
        Assert.Equal("password", input.GetAttribute("type"));
        Assert.Equal("true", input.GetAttribute("aria-required"));
        Assert.Equal("Name", cut.Find("label").TextContent);
        // The placeholder appears only while the input has focus.
        Assert.Null(input.GetAttribute("placeholder"));

        cut.Find("input").Focus();
        Assert.Equal("Your name", cut.Find("input").GetAttribute("placeholder"));
        // Input alone commits nothing. Blur commits the typed text. With Immediate set, each input
        // event commits.
        cut.Find("input").Input("Ada");
        Assert.Empty(values);
        cut.Find("input").Blur();
        Assert.Equal(["Ada"], values);
        // The change event before an implicit submit on Enter commits without a blur.
        cut.Find("input").Change("Ada B");
        Assert.Equal(["Ada", "Ada B"], values);

        cut.Render(p => p.Add(x => x.Immediate, true));
        cut.Find("input").Input("Ada L");
        Assert.Equal(["Ada", "Ada B", "Ada L"], values);
    }

    [Fact]
    public void TextArea_reports_its_text_and_renders_its_rows()
    {
        string? value = null;
        var cut = Render<TextArea>(p => p.Add(x => x.Rows, 6).Add(x => x.ValueChanged, v => value = v));

        cut.Find("textarea").Change("Lines");

        Assert.Equal("Lines", value);
        Assert.Equal("6", cut.Find("textarea").GetAttribute("rows"));
    }

    [Fact]
    public void CheckBox_and_Switch_report_a_change_unless_read_only()
    {
        bool checkedValue = false, switchValue = false;
        var box = Render<CheckBox>(p => p.Add(x => x.Label, "Accept").Add(x => x.ValueChanged, v => checkedValue = v));
        var toggle = Render<Switch>(p => p.Add(x => x.ValueChanged, v => switchValue = v));

        box.Find("input").Change(true);
        toggle.Find("input").Change(true);
        Assert.True(checkedValue);
        Assert.True(switchValue);
        Assert.Contains("checked", box.Find("div").ClassList);

        // After ReadOnly is set, changes to false are ignored and both values stay true.
        box.Render(p => p.Add(x => x.ReadOnly, true));
        toggle.Render(p => p.Add(x => x.ReadOnly, true));
        box.Find("input").Change(false);
        toggle.Find("input").Change(false);
        Assert.True(checkedValue);
        Assert.True(switchValue);
    }

    [Fact]
    public void Read_only_boxes_keep_the_browser_from_toggling_them()
    {
        // This attribute stops the browser's default click action, so a read-only box cannot
        // toggle itself.
        const string prevented = "blazor:onclick:preventDefault";
        var box = Render<CheckBox>(p => p.Add(x => x.ReadOnly, true));
        var toggle = Render<Switch>(p => p.Add(x => x.ReadOnly, true));
        RenderFragment radio = b =>
        {
            b.OpenComponent<RadioButton<string>>(0);
            b.AddComponentParameter(1, "Value", "a");
            b.CloseComponent();
        };
        var group = Render<RadioGroup<string>>(p => p.Add(x => x.ReadOnly, true).Add(x => x.ChildContent, radio));

        Assert.True(box.Find("input").HasAttribute(prevented));
        Assert.True(toggle.Find("input").HasAttribute(prevented));
        Assert.True(group.Find("input").HasAttribute(prevented));
        // Turning ReadOnly off removes the attribute.
        box.Render(p => p.Add(x => x.ReadOnly, false));
        Assert.False(box.Find("input").HasAttribute(prevented));
    }

    [Fact]
    public void A_RadioButton_outside_a_group_follows_Checked_and_raises_CheckedChanged()
    {
        bool? raised = null;
        // Outside a RadioGroup, aria-checked follows Checked, and a click raises
        // CheckedChanged(true).
        var cut = Render<RadioButton<string>>(p => p.Add(x => x.Checked, false).Add(x => x.CheckedChanged, v => raised = v));
        Assert.Equal("false", cut.Find("input").GetAttribute("aria-checked"));

        cut.Find("input").Click();

        Assert.True(raised);
        Assert.Equal("true", cut.Find("input").GetAttribute("aria-checked"));
    }

    [Fact]
    public void RangeSlider_Step_0_slides_continuously_and_a_negative_Step_is_rejected()
    {
        RangeSliderValue value = default;
        var cut = Render<RangeSlider>(p => p
            .Add(x => x.Step, 0)
            .Add(x => x.Value, new RangeSliderValue(20, 60))
            .Add(x => x.ValueChanged, v => value = v));

        // With Step 0, 20.37 is kept without snapping, and the step attribute is any. A negative
        // Step throws at render time.
        cut.Find("input[id$='-lower']").Input("20.37");

        Assert.Equal(new RangeSliderValue(20.37, 60), value);
        Assert.Equal("any", cut.Find("input[id$='-upper']").GetAttribute("step"));
        Assert.Throws<ArgumentOutOfRangeException>(() => Render<RangeSlider>(p => p.Add(x => x.Step, -1)));
    }

    [Fact]
    public void Slider_snaps_to_Step_clamps_and_rejects_bad_bounds()
    {
        var values = new List<double>();
        var cut = Render<Slider>(p => p
            .Add(x => x.Min, 0).Add(x => x.Max, 10).Add(x => x.Step, 3)
            .Add(x => x.ValueChanged, v => values.Add(v)));

        // With Min 0, Max 10 and Step 3, the reachable values are 0, 3, 6 and 9. 4.4 snaps to 3.
        // 50 is past Max and ends at 9, the highest step in range.
        cut.Find("input").Input("4.4");
        cut.Find("input").Input("50");
        Assert.Equal([3d, 9d], values);

        // Min equal to Max throws ArgumentException. Step 0, which RangeSlider accepts, throws
        // here.
        Assert.Throws<ArgumentException>(() => Render<Slider>(p => p.Add(x => x.Min, 5).Add(x => x.Max, 5)));
        Assert.Throws<ArgumentOutOfRangeException>(() => Render<Slider>(p => p.Add(x => x.Step, 0)));
    }

    [Fact]
    public void Inputs_with_For_show_the_forms_validation_messages()
    {
        var model = new Model();
        var cut = Render<EditForm>(p => p
            .Add(x => x.Model, model)
            .Add(x => x.ChildContent, _ => b =>
            {
                b.OpenComponent<DataAnnotationsValidator>(0);
                b.CloseComponent();
                b.OpenComponent<TextField<string>>(1);
                b.AddComponentParameter(2, "Value", model.Name);
                b.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, v => model.Name = v));
                // For points the field at model.Name, so the form's field validation and its
                // messages apply to this input.
                b.AddComponentParameter(4, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => model.Name!));
                b.CloseComponent();
                b.OpenComponent<CheckBox>(5);
                b.AddComponentParameter(6, "Value", model.Accepted);
                b.AddComponentParameter(7, "For", (System.Linq.Expressions.Expression<Func<bool>>)(() => model.Accepted));
                b.CloseComponent();
            }));

        // Clearing the text and then blurring commits an empty Name and validates it. The message
        // id becomes the input's aria-describedby, and the input gets aria-invalid.
        cut.Find("input").Input("");
        cut.Find("input").Blur();

        var error = cut.Find(".wf-mui-input-error-text");
        Assert.Equal("Name is required.", error.TextContent);
        Assert.Equal(error.Id, cut.Find("input").GetAttribute("aria-describedby"));
        Assert.Equal("true", cut.Find("input").GetAttribute("aria-invalid"));

        // Submit validates the whole model, so the CheckBox shows the Accepted message.
        cut.Find("form").Submit();
        Assert.Contains("Accept the terms.", cut.Markup);
    }

    [Fact]
    public void An_Error_shows_ErrorText_only_when_it_has_text()
    {
        // Error alone adds the error class but no message element. The message element appears
        // once ErrorText has text.
        var cut = Render<TextField<string>>(p => p.Add(x => x.Error, true));
        Assert.Contains("wf-mui-field-error", cut.Find("div").ClassName);
        Assert.Empty(cut.FindAll(".wf-mui-input-error-text"));

        cut.Render(p => p.Add(x => x.ErrorText, "Wrong"));
        Assert.Equal("Wrong", cut.Find(".wf-mui-input-error-text").TextContent);
    }
}
