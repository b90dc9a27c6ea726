/*
 * Adapts the default object-definition operations to Oracle. It declares which top-level object
 * types can be extracted and passes retrieved DDL through with only its surrounding whitespace
 * trimmed.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Databases.Oracle.Operations;

/// <summary>
/// Oracle-specific object definition operations implementation.
/// </summary>
public class OracleObjectDefinitionOperations : DefaultObjectDefinitionOperations
{
    /// <summary>
    /// Dependencies go straight to the base, and nothing is kept here.
    /// </summary>
    public OracleObjectDefinitionOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<OracleObjectDefinitionOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }

    /// <summary>
    /// Accepts the same eleven types that OracleMetadataQueries.SupportedObjectTypes lists, so the
    /// two must be changed together. Database, table type, alias type, macro and join index
    /// requests are refused, and these are the kinds for which OracleObjectDefinitionQueries throws
    /// NotSupportedException.
    /// </summary>
    public override bool SupportsObjectType(TopLevelObjectType objectType)
        => objectType is TopLevelObjectType.Schema
                       or TopLevelObjectType.Table
                       or TopLevelObjectType.View
                       or TopLevelObjectType.MaterializedView
                       or TopLevelObjectType.Function
                       or TopLevelObjectType.Procedure
                       or TopLevelObjectType.Sequence
                       or TopLevelObjectType.Trigger
                       or TopLevelObjectType.Package
                       or TopLevelObjectType.Synonym
                       or TopLevelObjectType.UserType;

    /// <summary>
    /// The selector is not consulted, so every object type is formatted the same way.
    /// </summary>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        // The DDL is kept as returned, only surrounding whitespace is trimmed.
        return ddlStatement.Trim();
    }
}
