/*
 * Groups what a mining flow walk depends on: a lineage scope, constant words, table-name candidate
 * tiers, and per-component resolvers for definitions, schema sources, sub-flows and associated
 * sources.
 */
using Miberia.Snow.Issues;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

public interface IEtlMiningFlowServices
{
    IEtlMiningLineageScope Flow { get; }

    IReadOnlyCollection<string> ValueConstantWords { get; }

    /// <summary>
    /// Each tier is a function, so its candidates are built only when the caller invokes it.
    /// </summary>
    IReadOnlyList<Func<IEnumerable<EtlTableNameCandidate>>> TableNameTiers { get; }

    IEtlMiningDefinition ResolveDefinition(IEtlMiningFlow flow, IEtlMiningFlowComponent component);

    IEtlMiningSchemaSource ResolveSource(IEtlMiningFlow flow, IEtlMiningFlowComponent component);

    IEtlMiningSubFlow ResolveSubFlow(IEtlMiningFlow flow, IEtlMiningFlowComponent component);

    IReadOnlyList<EtlMiningAssociatedSource> ResolveAssociatedSources(
        IEtlMiningFlowComponent component);
}
