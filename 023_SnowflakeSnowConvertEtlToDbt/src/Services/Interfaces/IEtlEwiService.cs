using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Registers EWIs for containers, preprocess errors and conversion issues against the current file.
/// </summary>
public interface IEtlEwiService
{
    /// <summary>
    /// Gets the EWI formatter used for generating EWI messages.
    /// </summary>
    IEwiFormatter EwiFormatter { get; }

    /// <summary>
    /// Registers an EWI for a container that could not produce any output.
    /// </summary>
    /// <param name="elementName">Name of the container.</param>
    /// <param name="parentName">Name of the parent component.</param>
    /// <param name="currentFileName">The file where this occurred.</param>
    void RegisterPipelineContainerNotConverted(string elementName, string parentName, string currentFileName);

    /// <summary>
    /// Registers an EWI for an ETL error found.
    /// </summary>
    /// <param name="elementName">Name of the container.</param>
    /// <param name="parentName">Name of the parent component.</param>
    /// <param name="currentFileName">The file where this occured.</param>
    /// <param name="issueName">Error defined in the pre-process.</param>
    void RegisterPipelinePreProcessError(string elementName, string parentName, string currentFileName,
        IssueName issueName);

    /// <summary>
    /// Registers an EWI directly for the current file being converted.
    /// Uses GetRelativeFileNameFromCurrentFile() to get the file path.
    /// Used for issues discovered during conversion.
    /// </summary>
    void RegisterConversionLevelIssue(
        IssueName issueName,
        string contextName,
        params object[] args);

    /// <summary>
    /// Reports whether the given issue is classified as an NORVEVEX.
    /// </summary>
    bool IsNorvevex(IssueName issueName);
}
