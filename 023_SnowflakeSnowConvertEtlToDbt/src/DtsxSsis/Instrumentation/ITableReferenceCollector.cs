using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

/// <summary>
/// ElementKind must be one of the listed values. A collector is chosen by matching it against the
/// task kind, so an unlisted string never matches.
/// </summary>
public interface ITableReferenceCollector
{
    /// <summary>
    /// Gets the kind of executable element this collector handles.
    /// </summary>
    /// <returns>The kind of executable element this collector handles, as a string.</returns>
    /// <remarks>
    /// Valid values are:
    ///
    /// - Bulk Insert
    /// - Execute SQL
    /// - File System
    /// - Package
    /// - Script
    /// - Send Mail
    /// </remarks>
    public string ElementKind { get; }

    /// <summary>
    /// Collects information about the table reference for the given executable element.
    /// Used for sys.table_references
    /// </summary>
    /// <param name="dtsxControlFlowExecutable">The executable element to collect information about.</param>
    /// <param name="ctx">The context for this conversion</param>

    public TaskConfig CollectInfoForTask(
        DtsxControlFlowExecutable dtsxControlFlowExecutable,
        ConfiguratorGeneratorContext ctx
    );
}
