namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Categories and entry kinds used by the DataStage assessment report.
/// </summary>
public static class DataStageAssessmentReportConstants
{
    /// <summary>Category for parallel jobs.</summary>
    public const string ParallelJobCategory = "ParallelJob";

    /// <summary>Category for sequence jobs.</summary>
    public const string SequenceJobCategory = "SequenceJob";

    /// <summary>Category for server jobs.</summary>
    public const string ServerJobCategory = "ServerJob";

    /// <summary>Substituted when a DSX block's <c>Type</c> isn't yet classified.</summary>
    public const string UnrecognizedJobCategory = "UnrecognizedJob";

    /// <summary>Generic job category.</summary>
    public const string JobCategory = "Job";

    /// <summary>
    /// Sub-category value for command-launch jobs.
    /// </summary>
    public const string ExecJobSubtype = "EXECJOB";

    /// <summary>Category for routines.</summary>
    public const string RoutineCategory = "Routine";

    /// <summary>Category for table definitions.</summary>
    public const string TableDefinitionCategory = "TableDefinition";

    /// <summary>Category for shared containers.</summary>
    public const string SharedContainerCategory = "SharedContainer";

    /// <summary>
    /// Entry kind for parameter-set / declaration entries.
    /// </summary>
    public const string DeclarationEntryKind = "Declaration";

    /// <summary>
    /// <c>AdditionalInfo</c> key carrying the active container kind.
    /// </summary>
    public const string ContainerTypeKey = "ContainerType";

    /// <summary>
    /// <c>AdditionalInfo</c> key carrying the active container name.
    /// </summary>
    public const string ContainerNameKey = "ContainerName";

    /// <summary>Value emitted when a container-sourced entry belongs to a Parallel active container.</summary>
    public const string ParallelContainerType = "Parallel";

    /// <summary>Value emitted when a container-sourced entry belongs to a Server active container.</summary>
    public const string ServerContainerType = "Server";
}
