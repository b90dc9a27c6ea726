namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Base for every orchestrator task; the name is fixed at construction and never changes.
/// </summary>
public abstract class OrchestratorTask : IOrchestratorTask
{
    protected OrchestratorTask(string name)
    {
        Name = name;
    }

    /// <summary>
    ///     Gets the CLR type name of the task.
    /// </summary>
    /// <remarks>
    ///     This property is derived from the class type name.
    /// </remarks>
    public string TaskType => GetType().Name;

    /// <summary>
    ///     Gets the platform-agnostic task type identifier.
    /// </summary>
    /// <example>
    ///     Returns "Microsoft.ExpressionTask" for an SSIS expression task.
    /// </example>
    public abstract string PlatformTaskType { get; }

    public string Name { get; }

    /// <summary>
    /// Subclasses decide how the full name is qualified, for example by folder or package.
    /// </summary>
    public abstract string FullName { get; }

    /// <summary>
    /// Name used when the task becomes a DDL identifier, so it may differ from Name.
    /// </summary>
    public abstract string DdlIdentifierName { get; }
}
