using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Accumulates component data by full name; pending entries are emitted only when
/// RegisterPendingEntries is called.
/// </summary>
public interface IEtlAssessmentBuilderForPipelineContainer
{
    /// <summary>
    /// Registers an EWI entry for this file.
    /// </summary>
    void RegisterEwi(string fullName, IssueName issueName, params object[] args);

    /// <summary>
    /// Registers the subtype for a component.
    /// </summary>
    void RegisterSubtype(string fullName, string subtype);

    /// <summary>
    /// Registers the status for a component.
    /// </summary>
    void RegisterStatus(string fullName, EtlReplatformStatus status);

    /// <summary>
    /// Checks if a status has been explicitly set.
    /// </summary>
    bool HasStatus(string fullName);

    /// <summary>
    /// Registers the declaration name for a component.
    /// </summary>
    void RegisterDeclarationName(string fullName, string declarationName);

    /// <summary>
    /// Registers all pending entries accumulated by the context.
    /// Should be called after converting pipeline containers.
    /// </summary>
    void RegisterPendingEntries();

    /// <summary>
    /// Registers additional information (?IssueArgs_N) for a component.
    /// </summary>
    void RegisterAdditionalInfo(string fullName, string propertyName, object? value);

    /// <summary>
    /// Returns all EWI (issueName, args) pairs for this file.
    /// This includes issues collected during pre-processing and any additional issues registered during conversion.
    /// </summary>
    IReadOnlyList<(IssueName Name, object[] Args)> GetCollectedIssuesWithArgs();

    /// <summary>
    /// Returns issues grouped by component name.
    /// Includes pre-processing issues (under empty key) and context-registered issues.
    /// </summary>
    IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> GetCollectedIssuesByComponent();

    /// <summary>
    /// Returns the set of distinct component names that have been assessed for this file.
    /// Includes component names from context-registered issues.
    /// </summary>
    IReadOnlySet<string> GetAssessedComponents();
}
