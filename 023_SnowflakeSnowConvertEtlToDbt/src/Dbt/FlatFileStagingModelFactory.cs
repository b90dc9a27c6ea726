using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Builds a <see cref="DbtFlatFileStagingModel"/> from a <see cref="FlatFileStagingQueryForDbt"/>.
///
/// When <see cref="FlatFileStagingQueryForDbt.RawContentsOverride"/> is set the raw string is used,
/// <b>stripped</b> of any trailing semicolon. Otherwise the <c>SqlQuery</c> AST is rendered
/// via <see cref="DbtSqlFormatter.FormatSqlQuery"/> and stripped the same way.
/// </summary>
public static class FlatFileStagingModelFactory
{
    /// <param name="query">The flat-file staging query to convert.</param>
    public static DbtFlatFileStagingModel CreateModel(FlatFileStagingQueryForDbt query)
    {
        // Use override (strip trailing semicolons) when available; otherwise render the SqlQuery AST.
        var sql = query.RawContentsOverride is not null
            ? DbtSqlFormatter.StripTrailingSemicolon(query.RawContentsOverride)
            : DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(query.SqlQueryAst));

        // The transformation name is used as the staging model name.
        return new DbtFlatFileStagingModel(query.TransformationName, sql);
    }
}
