using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Helper interface for collecting Assessment entries for a specific file.
/// </summary>
public interface IEtlAssessmentBuilderForFile
{
    /// <summary>
    /// Creates a nested builder (such as PipelineElement) from the current file. This nested builder is meant to be discarded after it collects the entries graph and adds it to the current location EtlAssessmentBuilder.
    /// </summary>
    IEtlAssessmentBuilderForPipelineContainer CreateBuilderForPipelineElement(string categoryName, string containerName);

    /// <summary>
    /// Registers a full replatform entry for this file.
    /// </summary>
    void RegisterReplatformEntry(
        string categoryName,
        string name,
        string subType,
        EtlReplatformStatus status,
        IssueName[] issues,
        string kind = "N/A",
        string additionalInfo = "",
        string? declarationName = null,
        string? displayName = null);

    /// <summary>
    /// Registers an EWI entry for this file.
    /// </summary>
    /// <param name="componentName">The component name of the EWI to register</param>
    /// <param name="ewi">The EWI name to register</param>
    /// <param name="args"> Uses to customize the EWI</param>
    void RegisterEwiEntry(string componentName, IssueName ewi, params object[] args);
}
