/*
 * Finds pipeline elements by name, with a scope that narrows the search to transformations, to
 * targets, or to both, plus a separate lookup for mapplet transformations.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

public enum PipelineElementSearchScope
{
    All, // Search both transformations and targets (default)
    TransformationsOnly, // Search only transformations
    TargetsOnly // Search only targets
}

public interface ITransformationSearchService
{
    InfPcBasePipelineElement FindTransformation(string transformationName);

    InfPcBasePipelineElement TryFindTransformation(
        string transformationName,
        PipelineElementSearchScope searchScope = PipelineElementSearchScope.All);

    /// <summary>
    /// Only this lookup declares a nullable return type.
    /// </summary>
    InfPcTransformation? TryFindMappletTransformation(string mappletName);
}
