namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Orchestrates ETL variable-reference extraction across one or more
/// <see cref="IEtlVariableReferenceExtractor"/> strategies.
/// </summary>
public interface IEtlVariableReferenceExtractionService
{
    /// <summary>
    /// Returns all variable references found in the specified component, using the supplied
    /// list of available <see cref="EtlVariableDefinition"/>s and container name.
    /// </summary>
    IEnumerable<EtlVariableReference> FindVariableReferences(
        IEtlComponent etlComponent,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName);
}
