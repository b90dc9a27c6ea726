using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Static factory that creates <see cref="DbtStagingModel"/> instances
/// from raw SQL AST nodes, stripping trailing semicolons from the rendered
/// SQL output.
/// </summary>
public static class StagingModelFactory
{
    /// <summary>
    /// Builds a staging model; a raw override path carries no tags, materialization or hooks from
    /// metadata.
    /// </summary>
    public static DbtStagingModel CreateModel(IStagingQueryForDbt query)
    {
        // Raw-contents bypass: staging artifacts may carry a pre-rendered body.
        // Used directly when present; otherwise the visitor pipeline formats the AST.
        if (query is StagingQueryForDbt { RawContentsOverride: { } rawOverride })
        {
            // Metadata is deliberately not consulted on this path; only the name and body are
            // kept.
            return new DbtStagingModel(
                query.TransformationName,
                tags: null,
                materialization: null,
                contents: DbtSqlFormatter.StripTrailingSemicolon(rawOverride),
                preHook: null,
                postHook: null);
        }

        var sqlContent = DbtSqlFormatter.StripTrailingSemicolon(
            DbtSqlFormatter.FormatSqlQuery(query.SqlQueryAst, null)
        );

        return new DbtStagingModel(
            query.TransformationName,
            query.Metadata.Tags,
            query.Metadata.Materialization,
            sqlContent,
            query.Metadata.PreHook,
            query.Metadata.PostHook
        );
    }
}
