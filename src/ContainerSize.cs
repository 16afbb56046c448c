namespace SELVILOR.MuiBlazor;

/// <summary>
/// Written out by hand with a constructor, an init property and Deconstruct, like a positional
/// record struct.
/// </summary>
public readonly record struct ContainerSize
{
    /// <summary>
    /// Creates a new <see cref="ContainerSize"/>
    /// </summary>
    /// <param name="Value">HTML value that defines the container size</param>
    public ContainerSize(string Value)
    {
        this.Value = Value;
    }

    /// <summary>
    /// The HTML value for the container
    /// </summary>
    public string Value { init; get; }

    public override string ToString() => Value;
    /// <summary>
    /// The implicit conversion lets a size be used directly as a string value.
    /// </summary>
    public static implicit operator string(ContainerSize size) => size.ToString();

    public void Deconstruct(out string Value) => Value = this.Value;
}

/// <summary>
/// Size names run from xs to xxl.
/// </summary>
public static class ContainerSizes
{
    public static ContainerSize Xs => new ContainerSize("xs");
    public static ContainerSize Sm => new ContainerSize("sm");
    public static ContainerSize Md => new ContainerSize("md");
    public static ContainerSize Lg => new ContainerSize("lg");
    public static ContainerSize Xl => new ContainerSize("xl");
    public static ContainerSize Xxl => new ContainerSize("xxl");
}
