/*
 * Builds backtick-quoted BigQuery names and the project.dataset.INFORMATION_SCHEMA paths that the
 * query builders and BigQuerySqlScope put into SQL.
 */
namespace Snowflake.SnowConvert.Databases.BigQuery.Utils;

internal static class BigQueryIdentifiers
{
    /// <summary>
    /// Backslashes are doubled before backticks are escaped. In the reverse order, the backslash
    /// added for a backtick would be doubled too. For example, a`b becomes `a\`b`.
    /// </summary>
    internal static string QuoteIdentifier(string identifier) =>
        $"`{identifier.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("`", "\\`", StringComparison.Ordinal)}`";

    internal static string QuoteQualifiedName(string project, string dataset) =>
        $"{QuoteIdentifier(project)}.{QuoteIdentifier(dataset)}";

    internal static string InfoSchemaTables(string project, string dataset) =>
        $"{QuoteQualifiedName(project, dataset)}.INFORMATION_SCHEMA.TABLES";

    internal static string InfoSchemaRoutines(string project, string dataset) =>
        $"{QuoteQualifiedName(project, dataset)}.INFORMATION_SCHEMA.ROUTINES";

    internal static string InfoSchemaParameters(string project, string dataset) =>
        $"{QuoteQualifiedName(project, dataset)}.INFORMATION_SCHEMA.PARAMETERS";

    /// <summary>
    /// INFORMATION_SCHEMA.SCHEMATA. Lists datasets ("schemas" in BigQuery terms)
    /// within the given scope.
    /// </summary>
    internal static string InfoSchemaSchemata(string project, string dataset) =>
        $"{QuoteQualifiedName(project, dataset)}.INFORMATION_SCHEMA.SCHEMATA";
}
