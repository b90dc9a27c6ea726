namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Strategy for extracting <see cref="EtlVariableReference"/> instances from a specific
/// <see cref="IEtlComponent"/> shape.
/// </summary>
public interface IEtlVariableReferenceExtractor
{
    /// <summary>Whether this strategy recognises the given component shape.</summary>
    bool IsApplicable(IEtlComponent etlComponent);

    /// <summary>
    /// Extract references from the given component.
    /// </summary>
    IEnumerable<EtlVariableReference> FindVariableReferences(
        IEtlComponent etlComponent,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName);
}
