namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Workflows are keyed by folder and workflow name; mappings are keyed by relative file path.
/// </summary>
public interface IInfPcCodeUnitInventory
{
    /// <summary>
    /// Registers a workflow in the inventory.
    /// </summary>
    void RegisterWorkflow(
        string folderName,
        string workflowName,
        string relativeFilePath);

    /// <summary>
    /// Adds a task to a workflow in the inventory.
    /// </summary>
    void AddTask(
        string folderName,
        string workflowName,
        string taskName,
        string taskType,
        string relativeFilePath);

    /// <summary>
    /// Gets all workflows keyed by "folder::workflowName".
    /// </summary>
    IReadOnlyDictionary<string, InfPcWorkflowMetadata> GetAllWorkflows();

    /// <summary>
    /// Gets workflows in a specific folder.
    /// </summary>
    IReadOnlyList<InfPcWorkflowMetadata> GetWorkflowsInFolder(string folderName, string relativeFilePath);

    /// <summary>
    /// Registers a mapping in the inventory (mapping library file).
    /// </summary>
    /// <param name="originFolder">The folder where the mapping originates (e.g., "1_Source_To_Landing").</param>
    void RegisterMapping(
        string originFolder,
        string mappingName,
        string relativeFilePath);

    /// <summary>
    /// Adds a mapping reference to a workflow's MappingRefs list.
    /// </summary>
    void AddWorkflowMappingRef(
        string folderName,
        string workflowName,
        string relativeFilePath,
        string mappingFullName);

    /// <summary>
    /// Adds a mapplet reference to a mapping's MappletRefs list.
    /// </summary>
    void AddMappingMappletRef(
        string relativeFilePath,
        string mappletName,
        string mappletFolder);

    /// <summary>
    /// Adds an embedded mapping part (scripting task) to a mapping's TransformationParts list.
    /// </summary>
    void AddMappingTransformationPart(
        string relativeFilePath,
        string partName,
        string partType);

    /// <summary>
    /// Gets all mappings keyed by relative file path.
    /// </summary>
    IReadOnlyDictionary<string, InfPcMappingMetadata> GetAllMappings();
}
