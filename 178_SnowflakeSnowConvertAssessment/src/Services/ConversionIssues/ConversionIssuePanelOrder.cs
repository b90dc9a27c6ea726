namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
///     Order of the per-object-type panels in the Conversion Issues report.
/// </summary>
internal static class ConversionIssuePanelOrder
{
    // Tables first, then the programmable objects. Everything else follows
    // alphabetically and the script and ETL groups close the list.
    private static readonly string[] Leading = { "Table", "View", "Function", "Procedure" };

    public static IEnumerable<string> Sort(IEnumerable<string> types)
    {
        // Types with the same rank sort by name ignoring case.
        return types
            .OrderBy(Rank)
            .ThenBy(type => type, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The leading types return 0 to 3, other types 200, script types 300 and ETL types 400, so the
    /// leading types always sort first.
    /// </summary>
    internal static int Rank(string type)
    {
        for (var i = 0; i < Leading.Length; i++)
        {
            // Matching ignores case, so "table" ranks with "Table".
            if (Leading[i].Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }

        // The script group comes before the ETL group, both after all other types.
        if (IsEtl(type))
        {
            return 400;
        }

        if (IsScript(type))
        {
            return 300;
        }

        return 200;
    }

    private static bool IsEtl(string type)
    {
        return type.Equals("SSIS", StringComparison.OrdinalIgnoreCase)
               || type.Equals("Informatica", StringComparison.OrdinalIgnoreCase)
               || type.Equals("ETL", StringComparison.OrdinalIgnoreCase)
               || type.StartsWith("Informatica ", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsScript(string type)
    {
        return type.Equals("Script", StringComparison.OrdinalIgnoreCase)
               || type.Equals("BTEQ", StringComparison.OrdinalIgnoreCase)
               || type.Equals("BTQ", StringComparison.OrdinalIgnoreCase);
    }
}
