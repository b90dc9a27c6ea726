namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>
/// Distinguishes the two PC mapping output back-ends.
/// </summary>
public enum EtlOutputTarget
{
    /// <summary>dbt .sql / Snowflake Postgres SQL (default).</summary>
    Dbt,

    /// <summary>Snowflake Scripting procedure block.</summary>
    SnowflakeScripting,
}
