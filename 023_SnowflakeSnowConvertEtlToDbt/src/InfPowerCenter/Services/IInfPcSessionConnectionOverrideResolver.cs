namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Resolves per-session Informatica object-level connection overrides into database names.
///
/// <para>
/// Object-level CONNECTIONPREF attributes carry a stable section id (e.g. <c>LKPINFO:LKPNAME</c>)
/// rather than a user-supplied instance label. This resolver uses the section id to identify the
/// object type and then reads the corresponding global connection parameter from the workflow.
/// </para>
/// </summary>
public interface IInfPcSessionConnectionOverrideResolver
{
    /// <summary>
    /// Resolves the database from per-session CONNECTIONPREF overrides by object identity.
    /// </summary>
    /// <param name="session">The workflow session that may carry a per-object override.</param>
    /// <param name="instanceName">The mapping instance name (used to identify the transformation object type from the mapping XML).</param>
    /// <param name="kind">The instance location kind (target, source, or lookup).</param>
    /// <returns>
    /// A <see cref="SessionConnectionOverride"/> result. Use <see cref="SessionConnectionOverride.None"/> for no override,
    /// or <see cref="SessionConnectionOverride.WithDatabase"/> to carry a database name.
    /// </returns>
    SessionConnectionOverride Resolve(InfPcRecordedSession session, string instanceName, InstanceLocationKind kind);
}
