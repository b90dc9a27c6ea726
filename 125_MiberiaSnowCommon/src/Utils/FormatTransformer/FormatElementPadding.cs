/*
 * Holds the padding for a format element's result: width, fill character and side, with zero-left
 * and space-right helpers.
 */
namespace Miberia.Snow.Common.Utils.FormatTransformer;

public readonly record struct FormatElementPadding(
    int Width,
    char PadCharacter,
    bool PadLeft
    )
{
    public static FormatElementPadding ZeroPad(int width) => new(width, '0', true);
    public static FormatElementPadding SpacePadRight(int width) => new(width, ' ', false);
}
