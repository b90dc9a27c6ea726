using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;

/// <summary>
/// Formats PEP 508 extra-name groups for DMO-managed venv pip installs.
/// </summary>
public static class DirectModePipInstallExtraGroups
{
    /// <summary>
    /// The cross-cutting `direct` DMO extra. Always emitted when any group is added.
    /// </summary>
    public const string Base = DataMigrationOrchestratorEnvironmentManager.DirectModePipExtraGroup;

    /// <summary>
    /// Extra groups for the given source dialect; null for Snowflake sources.
    /// Falls back to <see cref="Base"/> when no DEW group applies.
    /// </summary>
    public static string? ForSourceDialect(SourceDialect dialect)
    {
        // Snowflake sources need no direct-mode extras, so the caller gets null rather than an
        // empty group.
        if (dialect == SourceDialect.Snowflake)
        {
            return null;
        }

        // When the source dialect has no DEW group, Prefix falls back to the base group alone.
        var dewExtra = DewPipInstallExtraGroups.ForSourceDialect(dialect);
        return Prefix(dewExtra);
    }

    /// <summary>
    /// Combines the DMO base group with a validated DEW group id.
    /// </summary>
    public static string Prefix(string? dewExtra)
    {
        // Null, empty or whitespace input yields only the base group, never a dangling comma.
        if (string.IsNullOrWhiteSpace(dewExtra))
        {
            return Base;
        }

        var normalized = dewExtra.Trim();
        // Both the base and the combined group are emitted; for " pg " this gives
        // "direct,direct-pg".
        return $"{Base},{Base}-{normalized}";
    }
}
