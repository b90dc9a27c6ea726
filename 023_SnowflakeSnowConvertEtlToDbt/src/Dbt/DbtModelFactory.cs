using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Factory that selects the appropriate dbt artifact factory for each query (SSIS-1318, SSIS-1353).
/// </summary>
public static class DbtModelFactory
{
    /// <summary>
    /// Selects the appropriate dbt artifact factory for each query.
    /// </summary>
    /// <param name="query">The query to create a model for.</param>
    /// <param name="context">Runtime context carrying location overrides.</param>
    /// <returns>The dbt model created for the query.</returns>
    /// <exception cref="NotSupportedException">Thrown when the query type is not supported.</exception>
    public static IDbtModel CreateModel(ISqlQueryForDbt query, IEtlIrToDbtContext context)
    {
        // Arm order matters: the flat-file case must stay before the general staging interface, or
        // flat-file queries would go to the staging factory.
        return query switch
        {
            FlatFileStagingQueryForDbt flatFileStagingQuery => FlatFileStagingModelFactory.CreateModel(flatFileStagingQuery),
            IStagingQueryForDbt stagingQuery => StagingModelFactory.CreateModel(stagingQuery),
            IMartQueryForDbt martQuery => MartModelFactory.CreateModel(
                martQuery,
                (context as IInfPcDbtOverrideContext)?.LocationOverride?.FindTargetOverrideForModel(martQuery.TransformationName),
                context),
            IIntermediateQueryForDbt intermediateQuery => IntermediateModelFactory.CreateModel(intermediateQuery, context),
            _ => throw new NotSupportedException($"Unsupported query type: {query.GetType().Name}"),
        };
    }
}
