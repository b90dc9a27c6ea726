// Written for this build from its implementer (Models/TransformationConfiguratorRegistry) and callers (the
// SSIS, Informatica and DataStage DAG projectors); the first commit does not hold this interface.
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>Makes the transformation of a platform's data-flow element.</summary>
public interface ITransformationConfiguratorRegistry<in T, in TProjectionContext>
    where TProjectionContext : IDagProjectionContext
{
    Transformation CreateAndConfigure(T pipelineElement, TProjectionContext context);
}
