using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using System.Data.Common;
using System.Threading.Tasks;
using System;

namespace Snowflake.SnowConvert.Databases.Redshift.Operations;

/// <summary>
/// Implementation for deployment operations specific to Redshift.
/// Uses a generic implementation to delegate DDL commands to the Redshift database.
/// </summary>
public class RedshiftDeploymentOperations : DefaultDeploymentOperations
{
    // PostgreSQL undefined_function SQLSTATE — SHOW FUNCTION returns this for unknown functions
    private const string UndefinedFunctionSqlState = "42883";

    /// <summary>
    /// Supplies the Redshift connection-string keys for the name and database parameters the base
    /// class uses when it targets a database.
    /// </summary>
    protected override (string Preferred, string Fallback)? DatabaseConnectionStringKeys =>
        DatabaseCatalogConnectionString.KeysFor(DbType.Redshift);

    public RedshiftDeploymentOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<RedshiftDeploymentOperations> logger
    ) : base(queryProvider, executorProvider, logger) { }

    /// <summary>
    /// Only SQLSTATE 42883 counts as not found; any other database error, or a non-DbException, is
    /// not treated as a missing object.
    /// </summary>
    protected override bool IsObjectNotFoundError(Exception ex)
    {
        return ex is DbException dbEx && dbEx.SqlState == UndefinedFunctionSqlState;
    }

    public override async Task DeployObjectAsync(TopLevelObjectType objectType, string objectDefinitions, string? selectedDatabase)
    {
        // Redshift has no USE DATABASE equivalent. For objects other than databases, when a
        // database is selected, the leading database qualifier is stripped from the CREATE
        // statement, and the base deploy runs without a selected database.
        if (objectType != TopLevelObjectType.Database && !string.IsNullOrEmpty(selectedDatabase))
        {
            objectDefinitions = RedshiftIdentifiers.StripLeadingDatabaseQualifierFromCreateStatement(objectDefinitions);
        }
        // Null is always passed as the selected database, even for DATABASE objects, since the
        // qualifier has already been removed where it matters.
        await base.DeployObjectAsync(objectType, objectDefinitions, null);
    }
}
