using System.Collections.Generic;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Resolves override values for a single mapping target instance (table name plus
/// target/source/lookup connection overrides) across its recorded sessions. Every precedence
/// rule (session beats mapping, etc.) is enumerated inside the resolver so callers only deal
/// with the final answer.
/// </summary>
public interface IInfPcSessionLocationOverrideResolver
{
    /// <summary>
    /// Resolves an instance's overrides across <paramref name="sessions"/> without a
    /// currently-executing session. Source and lookup connection resolution still read per-session
    /// sys-var overrides even on this call: those override points are kind-keyed and legitimately
    /// cross-session (e.g. two parked mappings invoked by one caller-session). The target table
    /// and target connection are session-specific by nature, so this overload leaves them empty.
    /// </summary>
    SessionLocationResolution ResolveAcrossSessions(
        IReadOnlyList<InfPcRecordedSession> sessions,
        IReadOnlyList<string> instanceNames,
        InstanceLocationKind kind,
        string connectionInstanceName = null
    );

    /// <summary>
    /// Resolves overrides for an instance belonging to the session that is currently executing.
    /// When the session has no overrides of its own, falls back to
    /// <see cref="ResolveAcrossSessions"/> across all sessions in the package. This ensures
    /// consistent lookup-reference strategy across sessions even when only one session carries
    /// lookup instance overrides.
    /// </summary>
    SessionLocationResolution ResolveCurrentSession(
        InfPcSession session,
        InfPcMappingRecord mapping,
        InstanceLocationOverride instance
    );
}
