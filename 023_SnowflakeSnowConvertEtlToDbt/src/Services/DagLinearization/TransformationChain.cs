using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Represents a chain of transformations connected via Sorter output.
/// </summary>
public class TransformationChain
{
    /// <summary>
    /// Gets the starting transformation of the chain.
    /// </summary>
    public required InfPcInstanceElement StartTransformation { get; init; }

    /// <summary>
    /// Gets the list of transformations in the chain that should be added to TransformationToApplyDag.
    /// </summary>
    public List<InfPcInstanceElement> ChainedTransformations { get; init; } = [];
}
