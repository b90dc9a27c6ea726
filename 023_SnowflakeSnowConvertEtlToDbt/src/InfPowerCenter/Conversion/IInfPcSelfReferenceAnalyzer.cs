using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// Annotates transformations inside a DAG cycle that read from
/// their own future output (a self-reference / carry-forward pattern)
/// with <see cref="SelfReferenceInfo"/>. The downstream
/// dbt generator branches on this annotation to emit a single
/// inline <c>WITH RECURSIVE</c> CTE.
/// </summary>
public interface IInfPcSelfReferenceAnalyzer
{
    /// <summary>
    /// Mutates <paramref name="transformationDag"/> in place. Detects
    /// self-reference cycles, validates each against the eligibility
    /// checklist, and wires the matching edges (back edge, forward
    /// edges, chain rewires, resolver backlinks). Ineligible cycles
    /// emit an unsupported scenario. Intra-cycle fan-in edges are
    /// preserved as-is and surfaced to downstream consumers.
    /// </summary>
    /// <param name="dagTransformation">
    /// Topologically sorted side-car — the back-edge identification
    /// reads its <see cref="ExecutionOrderTransformation.ExecutionOrder"/>.
    /// </param>
    void AnnotateSelfReferences(
        DagPipeline<Transformation> transformationDag,
        ExecutionOrderResult<Transformation> dagTransformation);
}
