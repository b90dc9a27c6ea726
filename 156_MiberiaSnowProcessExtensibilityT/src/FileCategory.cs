using Microsoft.Extensions.Logging;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Categories for file processing and asset planning.
/// Used to classify files in migration projects for appropriate handling.
/// </summary>
public enum FileCategory
{
    /// <summary>
    /// Model files containing SQL statements.
    /// </summary>
    Model,

    /// <summary>
    /// Files that define a macro or function.
    /// </summary>
    Macro,

    /// <summary>
    /// Other database artifact files.
    /// </summary>
    DatabaseArtifact
}
