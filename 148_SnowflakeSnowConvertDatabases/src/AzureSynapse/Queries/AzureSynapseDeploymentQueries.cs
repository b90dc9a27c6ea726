/*
 * Implements the Azure Synapse deployment-query contract by refusing every request: each of its
 * three methods throws NotImplementedException with the same message, so any caller that reaches
 * them must expect that exception instead of SQL text.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
namespace Snowflake.SnowConvert.Databases.AzureSynapse.Queries;

public class AzureSynapseDeploymentQueries : IDeploymentQueries
{
    public string GetUseDatabaseQuery(string databaseName)
    {
        throw new NotImplementedException("Deployment is not supported for Azure Synapse.");
    }

    public string GetUseSchemaQuery(string schemaName)
    {
        throw new NotImplementedException("Deployment is not supported for Azure Synapse.");
    }

    public string GetDropIfExistsQuery(TopLevelObjectType objectType, string objectName, string selectedDatabase, IReadOnlyList<string>? argTypes = null)
    {
        throw new NotImplementedException("Deployment is not supported for Azure Synapse.");
    }
}
