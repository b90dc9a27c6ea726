namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// A pre/post SQL point in the workflow that runs either before or after the session text
/// committed today. Captures both task-level (Informatica <c>&lt;SQL&gt;</c> inside a task)
/// and workflow-level (Informatica <c>POST_SQL</c>/<c>PRE_SQL</c> attribute on
/// <c>&lt;WORKFLOW&gt;</c>) statements so the DAG can place them as ordered marts nodes
/// adjacent to the session CALL.
///
/// <para>
/// Direction is encoded in <see cref="Transformation.RefId"/>: <c>__PRE_{N}</c> for statements
/// with <see cref="ExecutionOrder"/> &lt; 0, <c>__POST_{N}</c> for statements with order &gt;= 0.
/// The DAG builder's ordering pass uses this prefix to chain pre-statements before
/// <c>__SESSION</c> and post-statements after.
/// </para>
/// </summary>
public class InfPcDisconnectedStoredProcedure : Transformation
{
    /// <summary>
    /// Negative for pre-session statements, non-negative for post-session.
    /// Sorted within each direction by ascending value when chained.
    /// </summary>
    public int ExecutionOrder { get; set; }

    /// <summary>
    /// The next three fields default to empty text, never null. ExecutionOrder defaults to 0, which
    /// counts as post-session.
    /// </summary>
    public string CallText { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to empty text.
    /// </summary>
    public string StoredProcedureType { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to empty text.
    /// </summary>
    public string ConnectionInformation { get; set; } = string.Empty;

    /// <summary>
    /// Resolved (appName, providerType) pair from the upstream <c>INFORMATICA_POWERCENTER</c>
    /// package's <c>&lt;CONNECTION&gt;</c> block, keyed by the task's
    /// <c>ConnectionReference/@CONNECTIONNAME</c>. Null when no upstream connection block
    /// was found — the adopter falls back to env-only resolution (the
    /// <c>&lt;NAME&gt;_CONNECTION_NAME</c> / dbt global databases: fallback chain).
    ///
    /// <para>
    /// Per-task override so a single marts dir holding multiple pre/post tasks
    /// pointing at different Snowflake databases can route each through its own
    /// upstream connection — the singular marts-level map carries only the last
    /// task's pair.
    /// </para>
    /// </summary>
    public (string AppName, string ProviderType)? ConnectionMapping { get; set; }
}
