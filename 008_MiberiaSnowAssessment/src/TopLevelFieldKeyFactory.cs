/*
 * Builds lookup keys by joining enum names with no separator, in the order file kind, type, field.
 */
using Miberia.Snow.TopLevelObjects;

namespace Miberia.Snow.Assessment;

public static class TopLevelFieldKeyFactory
{
    public static string CreateKey(TopLevelType type, FileKind fileClassification, TopLevelObjectField field)
    {
        return fileClassification.ToString() + type.ToString() + field.ToString();
    }

    public static string CreateKey(TopLevelType type, TopLevelObjectField field)
    {
        return type.ToString() + field.ToString();
    }

    public static string CreateKey(TopLevelObjectTotal total, TopLevelObjectField field)
    {
        var prefix = GetOverallPrefix(total);
        return prefix + field.ToString();
    }

    private static string GetOverallPrefix(TopLevelObjectTotal total)
    {
        // Procedure and function totals use the prefixes OverallProcedure and OverallFunction, and
        // other totals use their own enum name. For example, TotalProcedure with a field yields
        // OverallProcedure followed by the field name.
        return total switch
        {
            TopLevelObjectTotal.TotalProcedure => "OverallProcedure",
            TopLevelObjectTotal.TotalFunction => "OverallFunction",
            _ => total.ToString(),
        };
    }
}
