using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Represents a pre_hook or post_hook that needs to be executed on a specific folder
/// </summary>
public class DbtFolderHook : IDbtArtifact, ITranslationResult
{
    public DbtFolderHook(string folderName, string hookSql, DbtHookType hookType, int executionOrder = 0)
    {
        // Both the folder and the SQL must hold non-whitespace text; an empty hook would produce
        // no usable artifact.
        ArgumentException.ThrowIfNullOrWhiteSpace(folderName);
        ArgumentException.ThrowIfNullOrWhiteSpace(hookSql);

        FolderName = folderName;
        HookSql = hookSql;
        HookType = hookType;
        ExecutionOrder = executionOrder;
        // The name combines type, folder and order, e.g. "PostHook_source/source_data_1" when the
        // hook type prints as PostHook. Two hooks with the same triple get the same name.
        Name = $"{hookType}_{folderName}_{executionOrder}";
    }

    /// <summary>
    /// Unique identifier for this hook
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Folder name (e.g., "source/source_data") where hook should be executed
    /// </summary>
    public string FolderName { get; }

    /// <summary>
    /// SQL to execute as hook
    /// </summary>
    public string HookSql { get; }

    /// <summary>
    /// Type of hook (pre_hook or post_hook)
    /// </summary>
    public DbtHookType HookType { get; }

    /// <summary>
    /// Order of execution when multiple hooks exist for same folder
    /// </summary>
    public int ExecutionOrder { get; }

    public string TransformationName => Name;
    public Transformation Transformation => null;
    /// <summary>
    /// Each access returns a new metadata instance, so changes to it are not kept.
    /// </summary>
    public DbtArtifactMetadata Metadata => new DbtArtifactMetadata();
    public string SourceElementOutput => null;
}
