namespace SELVILOR.MuiBlazor;

public record SlidingPanelWidth(int Width, SizeUnit Unit)
{
	/// <summary>
	/// Formats width+unit as string.
	/// </summary>
	public override string ToString() => $"{Width}{Unit}";

	/// <summary>
	/// Allows passing a width wherever a style string is expected.
	/// </summary>
	public static implicit operator string(SlidingPanelWidth width) => width.ToString();
}
