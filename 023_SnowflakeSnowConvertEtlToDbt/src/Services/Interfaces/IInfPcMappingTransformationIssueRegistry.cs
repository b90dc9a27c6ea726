using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Collects issues from individual mapping transformations during DBT generation.
/// Transformation issues are stored per component name, allowing the EWI report service
/// to watermark the exact lines of the transformation's SQL content where each EWI occurred.
/// </summary>
public interface IInfPcMappingTransformationIssueRegistry
{
    /// <summary>
    /// Registers all issues for transformations in the mapping that was just converted.
    /// </summary>
    /// <param name="relativeFilePath">The relative file path of the mapping.</param>
    /// <param name="issuesByComponent">Issues grouped by component name.</param>
    void RegisterMappingIssues(
        string relativeFilePath,
        IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> issuesByComponent);

    /// <summary>
    /// Gets the transformation issues for a specific mapping.
    /// </summary>
    /// <param name="relativeFilePath">The relative file path of the mapping.</param>
    /// <returns>Issues grouped by transformation component name.</returns>
    IReadOnlyDictionary<string, IReadOnlyList<(IssueName Name, object[] Args)>> GetMappingIssues(
        string relativeFilePath);
}
