using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Registers and retrieves issues for converted mapplets, enabling cross-file EWI propagation.
/// Mapplets are converted during ConvertMapplets(), before mappings are converted.
/// EWIs discovered during that conversion must be injected into the mapping's conversion
/// output after ConvertMappings() completes. This registry bridges that gap.
/// </summary>
public interface IMappletIssueRegistry
{
    /// <summary>
    /// Registers the issues found during conversion of a mapplet, keyed by MappletKey (folder + name).
    /// </summary>
    void RegisterMappletIssues(MappletKey key, IReadOnlyList<(IssueName Name, object[] Args)> issues);

    /// <summary>
    /// Registers issues for a mapplet using the assessment builder collected issues.
    /// </summary>
    void RegisterMappletIssues(string folderName, string mappletName, IEtlAssessmentBuilderForPipelineContainer assessmentBuilder);

    /// <summary>
    /// Registers issues for a mapplet given folder name, mapplet name, and issue.
    /// Used when the caller already has the collected issues list (e.g., from GetCollectedMappletEwis).
    /// </summary>
    void RegisterMappletIssues(string folderName, string mappletName, IssueName issueName, object[] args, IReadOnlyList<(IssueName Name, object[] Args)>? collected = null);

    /// <summary>
    /// Gets the issues associated with a mapplet by its key.
    /// Returns an empty list if the mapplet has no registered issues.
    /// </summary>
    IReadOnlyList<(IssueName Name, object[] Args)> GetMappletIssues(MappletKey key);

    /// <summary>
    /// Returns true if the mapplet has any registered issues.
    /// </summary>
    bool HasIssues(MappletKey key);
}
