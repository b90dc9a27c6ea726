/*
 * Joins name parts with '.', dropping null, empty and "N/A" parts, and returns "N/A" when no part
 * remains.
 */
namespace Miberia.Snow.Assessment;

public static class LineageExtensions
{
    private const char Separator = '.';

    public static string AsString(this IEnumerable<string> names)
    {
        var joinedName = string.Join(Separator, names.Where(x => !string.IsNullOrEmpty(x) && !x.Equals("N/A")));
        return !string.IsNullOrEmpty(joinedName) ?  joinedName : "N/A";
    }
}
