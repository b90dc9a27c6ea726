using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Factory for creating scoped PowrmartLookupService instances.
/// Allows creating service instances with specific context data.
/// </summary>
public interface IPowrmartLookupServiceFactory
{
    /// <summary>
    /// Creates a service instance using an InformaticaProjectionContext.
    /// </summary>
    /// <param name="context">The Informatica projection context</param>
    /// <returns>A configured service instance</returns>
    IPowrmartLookupService Create(InformaticaProjectionContext context);

    /// <summary>
    /// Creates a service instance using the specified context data.
    /// </summary>
    /// <param name="pipelineContainer">The main pipeline element or mapping to use for lookups</param>
    /// <param name="folder">The main folder containing the mapping</param>
    /// <param name="sharedFolders">Additional shared folders for context</param>
    /// <returns>A configured service instance</returns>
    IPowrmartLookupService Create(IInfPcPipelineContainer pipelineContainer, InfPcFolder folder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders);
}

/// <summary>
/// Facade for convenient access to PowerMart component lookup methods.
/// Provides instance methods that delegate to appropriate lookup services.
/// </summary>
public interface IPowrmartLookupService
{
    /// <summary>
    /// Gets the list of transformation names that have duplicate definitions across folders.
    /// </summary>
    IReadOnlyList<string> DuplicateTransformationNames { get; }

    /// <summary>
    /// Attempts to get the transformation definition for the specified instance element.
    /// Uses folder information to resolve the correct transformation definition.
    /// </summary>
    bool TryGetTransformationDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcTransformation? definition,
        [NotNullWhen(true)] out string? fullName);

    /// <summary>
    /// Returns which (folder, transformation) defines this instance's reusable transformation,
    /// or <c>null</c> when the instance does not reference a reusable transformation.
    /// </summary>
    ReusableTransformationKey? GetDeclaringOrigin(InfPcInstanceElement instance);

    /// <summary>
    /// Resolves the source definition for an instance, falling back to generic resolution
    /// if folder-specific resolution fails.
    /// </summary>
    InfPcSourceElement? GetSourceDefinition(InfPcInstanceElement instance);

    /// <summary>
    /// Attempts to get the source definition for the specified instance element.
    /// Prioritizes resolving against the sharedFolders passed during service creation.
    /// </summary>
    bool TryGetSourceDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcSourceElement? definition,
        [NotNullWhen(true)] out string? owningFolderName);

    /// <summary>
    /// Gets the target definition for an instance, falling back to generic resolution
    /// if folder-specific resolution fails.
    /// </summary>
    InfPcTarget? GetTargetDefinition(InfPcInstanceElement instance);

    /// <summary>
    /// Gets predecessor instances for the specified instance element using the provided MainPipelineElement.
    /// </summary>
    List<string> GetPredecessorInstances(InfPcInstanceElement instance);

    /// <summary>
    /// Gets successor instances for the specified instance element using the provided MainPipelineElement.
    /// </summary>
    List<string> GetSuccessorInstances(InfPcInstanceElement instance);

    /// <summary>
    /// Identifies the master and detail transformation instances connected to a Joiner.
    /// </summary>
    (string MasterTransformation, string DetailTransformation) DetermineMasterAndDetailTransformations(
        InfPcInstanceElement joinerInstance);

    /// <summary>
    /// Adds missing source instances to a mapping for sources that are defined in the folder
    /// but not instantiated in the mapping. This is required for the GetSourceDefinition lookup
    /// to work properly when sources are used via inter-folder references.
    /// </summary>
    void AddMissingSourceInstances(InfPcFolder folder, ref InfPcMapping mapping);

    /// <summary>
    /// Gets all connectors that connect to the specified instance element in the main pipeline element.
    /// </summary>
    IEnumerable<InfPcConnector> GetConnectorsToInstance(InfPcInstanceElement instance);
}
