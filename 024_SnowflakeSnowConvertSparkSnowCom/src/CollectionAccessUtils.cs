/*
 * Reads a string from a sequence by position and turns it into an int or a bool, falling back to
 * null, 0 or false when the position is missing or the text does not parse.
 */
namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class CollectionAccessUtils
{
    public static string? GetValueAtIndex(this IEnumerable<string> elements, int index)
    {
        return elements.ElementAtOrDefault(index);
    }

    public static int ParseIntValueAtIndex(this IEnumerable<string> elements, int index)
    {
        int parsedNumber = 0;
        string? valueAtIndex = GetValueAtIndex(elements, index);

        if (valueAtIndex is not null)
        {
            // A missing position and unparseable text such as "x" both give 0, so a returned 0
            // cannot be told apart from a real "0".
            parsedNumber = int.TryParse(valueAtIndex, out var value)
                ? value
                : 0;
        }

        return parsedNumber;
    }

    public static bool ParseBoolValueAtIndex(this IEnumerable<string> elements, int index)
    {
        bool parsedBool = false;
        string? valueAtIndex = GetValueAtIndex(elements, index);

        if (valueAtIndex is not null)
        {
            parsedBool = bool.TryParse(valueAtIndex, out var value) 
                ? value 
                : false;
        }

        return parsedBool;
    }
}
