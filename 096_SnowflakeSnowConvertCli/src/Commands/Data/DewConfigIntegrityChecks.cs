using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// The worker-config integrity checks of <c>scai data doctor</c>: detects a config that drifted
/// out on disk (its source connection, metadata database, affinity, or Snowflake account no
/// longer match project/profile, affinity, or live state), and reconciles
/// <c>snowflake_database_for_metadata</c> in place when only the database drifted. Split out of
/// <see cref="DataDoctorCommandAction"/> so the action stays focused on command flow rendering.
/// </summary>
internal static class DewConfigIntegrityChecks
{
  /// <summary>Label of the <see cref="BuildSourceConnectionCheck"/> diagnostic.</summary>
  private const string SourceConnectionCheckLabel = "Worker config source connection";

  /// <summary>Label of the <see cref="BuildMetadataDatabaseCheck"/> diagnostic.</summary>
  private const string MetadataDatabaseCheckLabel = "Worker config metadata database";

  /// <summary>Label of the <see cref="BuildSnowflakeAccountCheck"/> diagnostic.</summary>
  private const string SnowflakeAccountCheckLabel = "Worker config Snowflake account";

  /// <summary>Label of the <see cref="BuildAffinityCheck"/> diagnostic.</summary>
  private const string AffinityCheckLabel = "Worker config affinity";

  /// <summary>
  /// Backticked remediation command every worker-config integrity check points at (here and in
  /// the compute-pool gate's stale-config diagnostic).
  /// </summary>
  internal const string RegenerateConfigCommand = "`scai data worker generate-config -y`";

  /// <summary>
  /// Builds the doctor's worker-config integrity checks: the config's <c>[source]</c> connection
  /// versus the project's configured one (FAIL on real drift — a config for a different
  /// connection), <c>[target]</c> <c>database_for_metadata</c> versus the resolved metadata
  /// database, its <c>workflow_affinity</c> versus the project's default affinity (WARN —
  /// advisory), and its <c>[task_source]</c>/<c>[target]</c> connections' Snowflake accounts versus
  /// the orchestrator's (FAIL on drift — #3074). Skipped when
  /// the worker config is unreadable or the project/metadata defaults don't resolve — the
  /// generic resolution checks already cover that ground.
  /// </summary>
  public static async Task<IReadOnlyList<DoctorCheck>> BuildAsync(
    DewConfigContext dewConfig,
    IConnectionResolver connectionResolver,
    string? sourceConnectionOverride,
    string? cliSnowflakeConnectionName,
    ProjectMetadata? projectMetadata)
  {
    var checks = new List<DoctorCheck>();
    // A config without a source section gives null here, which makes the source check below return
    // null rather than fail.
    var configConnection = dewConfig.Source?.ConnectionName;
    var projectSourceConnection = await ResolveProjectSourceConnectionAsync(
      connectionResolver, sourceConnectionOverride, projectMetadata);
    // Null results are dropped, so an unknown value yields no check at all instead of a misleading
    // PASS or FAIL.
    var sourceCheck = BuildSourceConnectionCheck(configConnection, projectSourceConnection);
    if (sourceCheck is not null)
    {
      checks.Add(sourceCheck);
    }

    // This may rewrite the config file on disk before the later checks, so it runs before any
    // check reads the content again.
    var databaseCheck = ReconcileAndBuildMetadataDatabaseCheck(
      dewConfig, SnowConvertMetadata.DatabaseName);
    if (databaseCheck is not null)
    {
      checks.Add(databaseCheck);
    }

    // The account-drift check confirms and reports against the live connection, so it's skipped
    // when not connected — the generic Snowflake-connection check already fails in that case.
    var accountCheck = await BuildSnowflakeAccountCheckAsync(
      dewConfig, connectionResolver, cliSnowflakeConnectionName);
    if (accountCheck is not null)
    {
      checks.Add(accountCheck);
    }

    // A null project gives a null affinity, so the affinity check is skipped.
    var affinityCheck = BuildAffinityCheck(dewConfig.Affinity, projectMetadata?.EffectiveDefaultAffinity);
    if (affinityCheck is not null)
    {
      checks.Add(affinityCheck);
    }

    return checks;
  }

  /// <summary>
  /// The <c>Worker config Snowflake account</c> check — the orchestrator's Snowflake account (its
  /// <c>-s/--snowflake-connection</c>, else the profile default) versus the account of each of the
  /// config's <c>[task_source]</c> and <c>[target]</c> connections (resolved like the worker
  /// does). Every resolvable config connection is passed to the pure builder, so it still runs when
  /// only one of the two is resolvable and can reject a cross-account partial config.
  /// <c>null</c> when the account can't be confirmed — not connected, config unreadable, or its
  /// connections unresolvable everywhere.
  /// </summary>
  private static async Task<DoctorCheck?> BuildSnowflakeAccountCheckAsync(
    DewConfigContext dewConfig,
    IConnectionResolver connectionResolver,
    string? cliSnowflakeConnectionName)
  {
    // An unreadable config leaves no connections to compare, so the check is skipped.
    if (dewConfig.Content is not { } content)
    {
      return null;
    }

    // Without a confirmed live account there is nothing to compare against; not being connected
    // also ends here.
    var cliAccount = await ResolveAccountAsync(connectionResolver, cliSnowflakeConnectionName);
    if (string.IsNullOrWhiteSpace(cliAccount))
    {
      return null;
    }

    var configConnections = new List<(string Role, string ConnectionName, string? Account)>();
    // Each connection is resolved on its own, so one missing entry does not hide drift in the
    // other.
    foreach (var (role, connectionName) in new[]
    {
      ("task source", DewConfigReader.TryParseTaskSourceConnection(content)),
      ("target", DewConfigReader.TryParseTargetConnection(content))
    })
    {
      // Connections absent from the config are never resolved or listed at all.
      if (!string.IsNullOrWhiteSpace(connectionName))
      {
        configConnections.Add((role, connectionName, await ResolveAccountAsync(connectionResolver, connectionName)));
      }
    }

    return BuildSnowflakeAccountCheck(cliAccount, configConnections);
  }

  /// <summary>
  /// Pure <c>Worker config Snowflake account</c> builder — FAIL when any of the config's
  /// <c>[task_source]</c> or <c>[target]</c> connections <paramref name="configConnections"/>
  /// resolves to a Snowflake account that differs from the orchestrator's
  /// <paramref name="cliAccount"/>. Worker connections the live connection can't be resolved in
  /// resolve to a null account: they're skipped, but don't suppress the check for the rest — a
  /// partial config (one connection un-resolvable locally) can still be cross-account, exactly the
  /// drift this detects (#3074). <c>null</c> only when the live account can't be confirmed or every
  /// worker connection is unresolvable.
  /// </summary>
  internal static DoctorCheck? BuildSnowflakeAccountCheck(
    string? cliAccount,
    IReadOnlyList<(string Role, string ConnectionName, string? Account)> configConnections)
  {
    if (string.IsNullOrWhiteSpace(cliAccount))
    {
      return null;
    }

    var mismatched = new List<string>();
    var resolvedAny = false;
    foreach (var (role, connectionName, configAccount) in configConnections)
    {
      // Unresolvable entries are skipped, but they do not suppress the result for the remaining
      // ones.
      if (string.IsNullOrWhiteSpace(connectionName) || string.IsNullOrWhiteSpace(configAccount))
      {
        continue;
      }

      // This is set only for entries that can actually be compared, so an all-unresolvable list
      // gives null instead of a PASS.
      resolvedAny = true;
      // Account names compare case-insensitively, so 'ABC' and 'abc' count as the same account.
      if (!string.Equals(configAccount, cliAccount, StringComparison.OrdinalIgnoreCase))
      {
        // Each mismatch names its role, connection and account, and they are joined with "; " in
        // the FAIL message.
        mismatched.Add($"{role} connection '{connectionName}' → account '{configAccount}'");
      }
    }

    if (!resolvedAny)
    {
      return null;
    }

    if (mismatched.Count == 0)
    {
      return DoctorCheck.Pass(
        SnowflakeAccountCheckLabel,
        $"Worker config task-source/target connections resolve to the orchestrator account '{cliAccount}'.",
        section: "DEW");
    }

    return DoctorCheck.Fail(
      SnowflakeAccountCheckLabel,
      $"Worker config connections resolve to a different Snowflake account than '{cliAccount}': " +
      $"{string.Join("; ", mismatched)}. The config is out of date.",
      $"Regenerate the worker config for the current Snowflake connection: {RegenerateConfigCommand}.",
      section: "DEW");
  }

  /// <summary>
  /// The Snowflake account a configured connection name resolves to, trimmed to compare cleanly
  /// with the <c>SHOW CONNECTIONS</c> value. <c>null</c> when the connection can't be resolved
  /// (e.g. it was renamed or removed since the config was written).
  /// </summary>
  private static async Task<string?> ResolveAccountAsync(IConnectionResolver connectionResolver, string? connectionName)
  {
    var result = await connectionResolver.ResolveSnowflakeConnectionAsync(connectionName);
    // A failed resolution and an empty resolved name both mean the account is unknown.
    if (!result.Ok || string.IsNullOrWhiteSpace(result.Data))
    {
      return null;
    }

    // The value is trimmed so that stray whitespace does not register as account drift.
    return (await connectionResolver.GetAccountFromConnectionAsync(result.Data, Databases.Abstractions.DbType.Snowflake))
      ?.Trim();
  }

  /// <summary>
  /// The project's configured source connection — the precedence
  /// <c>data migrate -s</c> uses (<c>--source-connection</c> override, else the project's), so
  /// the comparison matches what a <c>data migrate</c> would actually run. Null when it can't
  /// be resolved.
  /// </summary>
  private static async Task<string?> ResolveProjectSourceConnectionAsync(
    IConnectionResolver connectionResolver,
    string? sourceConnectionOverride,
    ProjectMetadata? projectMetadata)
  {
    var result = await connectionResolver.ResolveSourceConnectionAsync(
      sourceConnectionOverride, projectMetadata?.SourceDialect, projectMetadata);
    // Only the connection name (Item1) is compared; any failure makes the source check skip.
    return result.Ok ? result.Data.Item1 : null;
  }

  /// <summary>
  /// Pure source-mismatch builder — FAIL when the worker config references a different source
  /// connection than the project, so a migration would run with mismatched credentials. <c>null</c>
  /// when either value is unknown; PASS when they match.
  /// </summary>
  internal static DoctorCheck? BuildSourceConnectionCheck(string? configConnection, string? projectSourceConnection)
  {
    if (string.IsNullOrWhiteSpace(configConnection) || string.IsNullOrWhiteSpace(projectSourceConnection))
    {
      return null;
    }

    // Connection names compare case-insensitively.
    if (string.Equals(configConnection, projectSourceConnection, StringComparison.OrdinalIgnoreCase))
    {
      return DoctorCheck.Pass(
        SourceConnectionCheckLabel,
        $"Worker config source connection '{configConnection}' matches the project's source connection.",
        section: "DEW");
    }

    return DoctorCheck.Fail(
      SourceConnectionCheckLabel,
      $"Worker config source connection is '{configConnection}', but the project's is '{projectSourceConnection}'. The config is out of date.",
      $"Regenerate the worker config for the current source connection: {RegenerateConfigCommand}.",
      section: "DEW");
  }

  /// <summary>
  /// Pure affinity builder — WARN when the worker config's affinity doesn't claim the project's
  /// default affinity, so the worker would not pick up this project's workflows. <c>null</c>
  /// when either value is unknown; PASS when the affinity claims it.
  /// </summary>
  internal static DoctorCheck? BuildAffinityCheck(string? configAffinity, string? projectAffinity)
  {
    // Whether the config claims the project's affinity is decided by WorkflowAffinity.Claims, so
    // it is not a plain string match.
    if (string.IsNullOrWhiteSpace(configAffinity) || string.IsNullOrWhiteSpace(projectAffinity))
    {
      return null;
    }

    if (WorkflowAffinity.Claims(configAffinity, projectAffinity))
    {
      return DoctorCheck.Pass(
        AffinityCheckLabel,
        $"Worker config affinity '{configAffinity}' claims the project's default affinity '{projectAffinity}'.",
        section: "DEW");
    }

    // This is only a WARN, because a mismatched affinity is advisory rather than broken.
    return DoctorCheck.Warning(
      AffinityCheckLabel,
      $"Worker config affinity is '{configAffinity}', but the project's default affinity is '{projectAffinity}', so this worker will not pick up this project's workflows.",
      $"Align them if unintended: regenerate the worker config ({RegenerateConfigCommand}) or set the project default (`scai project defaults set --affinity <group>`).",
      section: "DEW");
  }

  /// <summary>
  /// The worker-config integrity pre-pass: rewrites the config's
  /// <c>snowflake_database_for_metadata</c> to the resolved metadata database (when they drift)
  /// before the doctor's checks run — an out-of-date default (e.g. a leftover <c>SNOWCONVERT_RENAMING</c>)
  /// would otherwise make the worker rename at transfer time and fail (platform#13090) — then
  /// compares the config's pin to the (reconciled) resolved database via
  /// <see cref="BuildMetadataDatabaseCheck"/>. Save failures keep the pin so the check
  /// suggests regenerating.
  /// </summary>
  internal static DoctorCheck? ReconcileAndBuildMetadataDatabaseCheck(
    DewConfigContext dewConfig,
    string resolvedDatabase)
  {
    var content = dewConfig.Content;
    // A missing config or an unresolved database skips the rewrite, and the check below then
    // returns null.
    if (content is not null && !string.IsNullOrWhiteSpace(resolvedDatabase))
    {
      var realigned = DewConfigBuilder.AlignMetadataDatabase(content, resolvedDatabase);
      // The file is rewritten only when alignment actually changed the text, which avoids needless
      // writes.
      if (!string.Equals(realigned, content, StringComparison.Ordinal))
      {
        try
        {
          File.WriteAllText(dewConfig.Path, realigned);
          // Content is updated only after a successful write, so the check reflects what is
          // actually on disk.
          content = realigned;
        }
        catch (Exception)
        {
          // Non-fatal: keep the original pin; the doctor reports the drift below.
        }
      }
    }

    // The pin is re-read from the content after the rewrite, so a successful rewrite yields PASS
    // and a failed one yields FAIL.
    var configDatabase = content is null
      ? null
      : DewConfigReader.TryParseMetadataDatabase(content);
    return BuildMetadataDatabaseCheck(configDatabase, resolvedDatabase);
  }

  /// <summary>
  /// Pure metadata-database builder: FAIL when the pinned config database differs from the
  /// resolved one (rename/transfer would otherwise fail mid-flight — platform#13090);
  /// <c>null</c> when either value is unknown; PASS when they match.
  /// </summary>
  internal static DoctorCheck? BuildMetadataDatabaseCheck(string? configDatabase, string resolvedDatabase)
  {
    if (string.IsNullOrWhiteSpace(configDatabase) || string.IsNullOrWhiteSpace(resolvedDatabase))
    {
      return null;
    }

    // Database names compare case-insensitively.
    if (string.Equals(configDatabase, resolvedDatabase, StringComparison.OrdinalIgnoreCase))
    {
      return DoctorCheck.Pass(
        MetadataDatabaseCheckLabel,
        $"Worker config metadata database '{configDatabase}' matches the resolved metadata database.",
        section: "DEW");
    }

    return DoctorCheck.Fail(
      MetadataDatabaseCheckLabel,
      $"Worker config metadata database is '{configDatabase}', but the resolved one is '{resolvedDatabase}'. The config is out of date.",
      $"Regenerate the worker config for the current metadata database: {RegenerateConfigCommand}.",
      section: "DEW");
  }

  /// <summary>
  /// The WARNING emitted when the config pins a metadata database other than the one the command
  /// resolved — the worker/orchestrator/DataMigrator would then collision-check, transfer and
  /// write metadata tables in different databases (platform#13090). <c>null</c> when the config
  /// can't be read, matches, or pins the <c>SNOWCONVERT_AI</c> default. Adding cases to this
  /// command's resolution chain stales existing configs — hence the regenerate remediation.
  /// </summary>
  internal static string? MismatchedMetadataDatabasePinWarning(
    string configPath,
    string? configDatabase,
    string resolvedDatabase)
  {
    // No warning is given for an unreadable or matching pin, nor for the SNOWCONVERT_AI default,
    // even when the default differs from the resolved database.
    if (string.IsNullOrWhiteSpace(configDatabase)
      || string.Equals(configDatabase, resolvedDatabase, StringComparison.OrdinalIgnoreCase)
      || string.Equals(configDatabase, "SNOWCONVERT_AI", StringComparison.OrdinalIgnoreCase))
    {
      return null;
    }

    return
      $"{configPath} sets snowflake_database_for_metadata = '{configDatabase}', but the resolved metadata " +
      $"database is '{resolvedDatabase}'. The worker will use '{configDatabase}' while this command uses " +
      $"'{resolvedDatabase}', so they would read and write metadata in different databases. To use " +
      $"'{configDatabase}', set Metadata database in the app's Settings (Developer tab), or export " +
      $"CUSTOM_SNOWCONVERT_DATABASE when you run scai yourself; otherwise regenerate the worker " +
      $"config: {RegenerateConfigCommand}.";
  }
}
