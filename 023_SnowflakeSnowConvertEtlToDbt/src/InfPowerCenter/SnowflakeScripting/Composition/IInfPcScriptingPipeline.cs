using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// One transformation-family composition unit, executed in <see cref="Order"/> order.
/// The first pipeline whose <see cref="TryCompose"/> returns non-null wins.
/// Null means "not mine, try the next".
/// </summary>
public interface IInfPcScriptingPipeline
{
    /// <summary>
    /// Sort key for trying pipelines. Because the first non-null TryCompose wins, a pipeline only
    /// sees transformations that every earlier pipeline declined, so changing a value changes which
    /// pipeline claims a shared transformation family.
    /// </summary>
    int Order { get; }

    /// <returns>
    /// The composed result, or null when this pipeline does not handle (any of) the given
    /// transformations.
    /// </returns>
    InfPcScriptingPipelineResult? TryCompose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context
    );
}
