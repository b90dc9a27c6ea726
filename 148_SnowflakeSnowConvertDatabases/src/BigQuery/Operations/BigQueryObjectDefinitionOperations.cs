/*
 * Adapts the default object-definition operations to BigQuery by declaring which object kinds can
 * have their DDL fetched, and by trimming fetched DDL text without otherwise changing it.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
namespace Snowflake.SnowConvert.Databases.BigQuery.Operations;

public class BigQueryObjectDefinitionOperations(
    IQueryProvider queryProvider,
    IExecutorProvider executorProvider,
    ILogger<BigQueryObjectDefinitionOperations> logger) : DefaultObjectDefinitionOperations(queryProvider, executorProvider, logger)
{
    /// <summary>
    /// Six kinds report true. Any other TopLevelObjectType, such as Database or ExternalTable,
    /// falls to the discard arm and reports false.
    /// </summary>
    public override bool SupportsObjectType(TopLevelObjectType objectType)
    {
        return objectType switch
        {
            TopLevelObjectType.Schema => true,
            TopLevelObjectType.Table => true,
            TopLevelObjectType.View => true,
            TopLevelObjectType.MaterializedView => true,
            TopLevelObjectType.Procedure => true,
            TopLevelObjectType.Function => true,
            _ => false
        };
    }

    /// <summary>
    /// The object selector is not used. Only leading and trailing whitespace is removed, so inner
    /// line breaks and indentation are kept.
    /// </summary>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        return ddlStatement.Trim();
    }
}
