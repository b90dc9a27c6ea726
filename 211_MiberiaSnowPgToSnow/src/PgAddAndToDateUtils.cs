using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Provides utility methods for common scenarios in replacers that handle 'excluded' and 'to_date' usage
/// within upsert statements.
/// </summary>
public static class PgAddAndToDateUtils
{
    /// <summary>
    /// Matching ignores case, so 'FALSE', 'False' and '0' all count as false.
    /// </summary>
    private static readonly ISet<string> FalseValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "false",
        "0"
    };

    /// <summary>
    /// Converts the first argument of the function in native string format.
    /// </summary>
    /// <param name="argumentBase">The function argument containing a literal value to be evaluated.</param>
    /// <returns>The literal value of the first argument without single quotes (if present).</returns>
    internal static string GetArgumentToString(SqlArgumentBase argumentBase)
    {
        // Non-literal argument forms give an empty string rather than throwing.
        if (argumentBase is not SqlArgument arg)
        {
            return string.Empty;
        }

        // All single quotes are removed, not just the surrounding pair, so 'it''s' becomes its.
        return arg.GetValue().Replace("'", string.Empty);
    }

    internal static bool IsFalseLiteral(SqlArgumentBase argumentBase)
    {
        // The raw value is compared, so a quoted 'false' with its quotes still attached does not
        // match.
        return argumentBase is SqlArgument arg && FalseValues.Contains(arg.GetValue());
    }
}
