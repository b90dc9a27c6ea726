namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Constants for orchestration generation and naming conventions.
/// </summary>
public static class OrchestrationConstants
{
    /// <summary>
    /// Beginning of placeholder used to define where to put platform specific syntax such as "CALL m_dbt_hooks" statements.
    /// </summary>
    public const string StagePlaceholder = "@<STAGE_PLACEHOLDER>";

    /// <summary>
    /// Default schema name used when source element schema is not specified.
    /// </summary>
    public const string DefaultSchemaName = "public";

    /// <summary>
    /// Default dummy warehouse name used when no warehouse is resolved for task.
    /// </summary>
    public const string DefaultTaskWarehouseName = "DUMMY_WAREHOUSE";

    /// <summary>
    /// Orchestrator output type constants.
    /// When outputType is "Task", processing creates Snowflake tasks.
    /// When outputType is "Procedure", processing creates Snowflake stored procedures.
    /// </summary>
    public static class OutputType
    {
        /// <summary>
        /// Chooses between emitting Snowflake tasks and emitting stored procedures.
        /// </summary>
        public const string Task = "Task";
        public const string Procedure = "Procedure";
    }
}
