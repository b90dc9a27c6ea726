/*
 * Holds two key strings, each equal to its own member name.
 */
namespace Miberia.Snow.Constants;

public static class FileNameKey
{
    public const string Issues = "Issues";
    public const string ObjectSize = "ObjectSize";
}
