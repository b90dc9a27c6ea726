/*
 * Implements the deployment-query contract with no SQL at all: each of its three methods throws
 * instead of returning a statement, so any deployment step routed through this provider fails when
 * it asks for a query.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Core.Queries;

public class NotSupportedDeploymentQueries : IDeploymentQueries
{
    public string GetUseDatabaseQuery(string databaseName)
    {
        throw new NotImplementedException();
    }

    public string GetUseSchemaQuery(string schemaName)
    {
        throw new NotImplementedException();
    }

    public string GetDropIfExistsQuery(
        TopLevelObjectType objectType,
        string objectName,
        string selectedDatabase,
        System.Collections.Generic.IReadOnlyList<string> argTypes = null
    )
    {
        // Unlike the USE methods, which throw NotImplementedException, a drop request raises
        // NotSupportedException, and its message names the --replace option as the one that needs
        // a real implementation.
        throw new NotSupportedException(
            "DROP IF EXISTS is not supported by this engine; the engine's "
                + "QueryProvider must wire a real IDeploymentQueries impl to "
                + "enable --replace."
        );
    }
}
