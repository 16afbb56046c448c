/*
 * Holds an RGBA color as four bytes and writes it back as a lowercase #rrggbbaa string. Hex input
 * of 3, 4, 6 or 8 digits, with or without a leading #, is widened to eight digits and read two at
 * a time; forms without alpha get FF, so they are opaque.
 */
using System.Globalization;

namespace SELVILOR.MuiBlazor;

public readonly record struct ColorCode
{
    private readonly byte[] _byteValue;

    /// <summary>
    /// With no arguments the color is opaque black.
    /// </summary>
    public ColorCode()
    {
        _byteValue =
        [
            0,
            0,
            0,
            255,
        ];
    }

    public ColorCode(string hexCode)
    {
        _byteValue = new byte[4];

        if (hexCode.StartsWith('#'))
        {
            hexCode = hexCode[1..];
        }

        // For example "#abc" becomes "aabbccFF", giving bytes 170, 187, 204 and 255; any other
        // length throws ArgumentException.
        var completeHexValue = hexCode.Length switch
        {
            3 => $"{hexCode[0]}{hexCode[0]}{hexCode[1]}{hexCode[1]}{hexCode[2]}{hexCode[2]}FF",
            4 => $"{hexCode[0]}{hexCode[0]}{hexCode[1]}{hexCode[1]}{hexCode[2]}{hexCode[2]}{hexCode[3]}{hexCode[3]}",
            6 => $"{hexCode}FF",
            8 => $"{hexCode}",
            _ => throw new ArgumentException("Not a valid color.", nameof(hexCode))
        };

        _byteValue[0] = GetByteFromValuePart(completeHexValue, 0);
        _byteValue[1] = GetByteFromValuePart(completeHexValue, 2);
        _byteValue[2] = GetByteFromValuePart(completeHexValue, 4);
        _byteValue[3] = GetByteFromValuePart(completeHexValue, 6);
    }

    public ColorCode(byte red, byte green, byte blue, byte alpha)
    {
        _byteValue =
        [
            red,
            green,
            blue,
            alpha,
        ];
    }

    /// <summary>
    /// Int channels pass through EnsureRangeToByte before reaching the byte constructor.
    /// </summary>
    public ColorCode(int red, int green, int blue, int alpha) : this(
        red.EnsureRangeToByte(),
        green.EnsureRangeToByte(),
        blue.EnsureRangeToByte(),
        alpha.EnsureRangeToByte())
    { }

    public string HexValue => $"#{Red:x2}{Green:x2}{Blue:x2}{Alpha:x2}";

    private byte Red => _byteValue[0];
    private byte Green => _byteValue[1];
    private byte Blue => _byteValue[2];
    private byte Alpha => _byteValue[3];

    private byte GetByteFromValuePart(string input, int index)
    {
        // byte.Parse with NumberStyles.HexNumber throws FormatException when either character is
        // not a hex digit.
        return byte.Parse($"{input[index]}{input[index + 1]}", NumberStyles.HexNumber);
    }
}
