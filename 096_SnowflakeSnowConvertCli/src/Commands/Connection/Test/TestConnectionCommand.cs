/*
 * Runs the connection "test" command for source databases and ETL platforms. ExecuteCommandAsync
 * first parses the source language as a database type. If that fails, it checks the ETL catalog
 * and hands off to TestEtlConnectionAsync, and otherwise fails with CNX0019. The database path
 * resolves any external driver, loads named or default credentials, runs a Kerberos preflight and
 * tests under a spinner. It also computes an auth hint for non-timeout failures. Both paths end in
 * ReportTestResult, which prints a table or sets the JSON result and turns any failure into a
 * failed Result.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.Test;

/// <summary>
/// Command implementation for testing source database connections.
/// </summary>
public class TestConnectionCommand(
    CommandDependencies dependencies,
    ITomlCredentialsManager credentialsManager,
    ISourceDriverResolver driverResolver,
    IDriverLoaderCache driverLoaderCache,
    IKerberosPreflightService kerberosPreflight,
    IEtlPlatformCatalog etlCatalog,
    IEtlConnectionProbe etlProbe
) : SimpleCommandBase<TestConnectionSettings>(dependencies)
{
    private const string TestingStatus = "Testing connection...";
    /// <summary>
    /// Fallback text used when a test failure carries no error message or the probe produces no
    /// text.
    /// </summary>
    private const string GenericTestFailure = "Connection test failed";

    private readonly ITomlCredentialsManager _credentialsManager = credentialsManager;
    private readonly ISourceDriverResolver _driverResolver = driverResolver;
    private readonly IDriverLoaderCache _driverLoaderCache = driverLoaderCache;
    private readonly IKerberosPreflightService _kerberosPreflight = kerberosPreflight;
    private readonly IEtlPlatformCatalog _etlCatalog = etlCatalog;
    private readonly IEtlConnectionProbe _etlProbe = etlProbe;

    protected override string CommandName => "test";

    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    /// <summary>
    /// Records only the language and whether a name was given, never the connection name itself.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(TestConnectionSettings settings)
    {
        return new
        {
            SourceLanguage = settings.SourceLanguage,
            UsesDefaultConnection = string.IsNullOrEmpty(settings.ConnectionName)
        };
    }

    /// <summary>
    /// Builds telemetry context keys for credential-related errors.
    /// Always includes dbType; adds connectionName only when non-empty.
    /// </summary>
    private static (string Key, object? Value)[] BuildContextKeys(
        DbType dbType, string? connectionName, params (string Key, object? Value)[] extraKeys)
    {
        // dbType always comes first. For example, (Teradata, null) gives [("dbType","Teradata")],
        // and (Teradata, "prod") adds ("connectionName","prod") before any extra keys.
        var keys = new List<(string Key, object? Value)> { ("dbType", dbType.ToString()) };
        if (!string.IsNullOrEmpty(connectionName))
            keys.Add(("connectionName", connectionName));
        keys.AddRange(extraKeys);
        return keys.ToArray();
    }

    /// <summary>
    /// The command runs without a project, so ProjectRoot may be null; the ETL probe therefore
    /// receives string.Empty in that case.
    /// </summary>
    protected override bool RequiresProject => false;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TestConnectionSettings settings,
        CancellationToken cancellationToken)
    {
        // An empty language fails here, before any parsing or catalog lookup.
        if (string.IsNullOrEmpty(settings.SourceLanguage))
        {
            return Result.Failure("CNX0018");
        }

        // Parse and validate database type
        if (!ConnectionCommandUtils.TryParseAndValidateDbType(settings.SourceLanguage, out var dbType))
        {
            // Reached when the value is not an enum name (parsed ignoring case) or names a type
            // that is not a source database; only then is the ETL catalog tried.
            if (ConnectionCommandUtils.TryResolveEtlPlatform(_etlCatalog, settings.SourceLanguage, out var etlPlatform))
            {
                return await TestEtlConnectionAsync(etlPlatform, settings.ConnectionName, cancellationToken);
            }

            return Result.Failure("CNX0019", ("sourceLanguage", settings.SourceLanguage));
        }

        // Resolve external driver before any connection attempt.
        var driverResult = ResolveExternalDriverIfRequired(dbType, settings.DriverPath, _driverResolver, _driverLoaderCache);
        // A driver failure is returned unchanged, before any credentials are loaded.
        if (!driverResult.Ok) return driverResult;

        // Get credentials — connection name is optional
        DbCredentials? credentials;
        if (string.IsNullOrEmpty(settings.ConnectionName))
        {
            credentials = await _credentialsManager.GetDefaultCredentials(dbType);
            // A missing default gets its own code, CNX0014, and returns early. As a result, the
            // later null check only fires for a named connection.
            if (credentials == null)
            {
                return Result.Failure("CNX0014", ("dbType", dbType));
            }

            // Printed only outside JSON mode, so the note never enters the JSON output.
            if (!JsonEnvelope.IsActive)
                Console.MarkupLine(ConsoleFormatters.Bold($"Using default connection {credentials.Id} for {dbType}"));
        }
        else
        {
            credentials = await _credentialsManager.LoadCredentialsAsync(
                new QualifiedCredentialsId { DbType = dbType, Id = settings.ConnectionName });
        }

        if (credentials == null)
        {
            // The context keys include the requested connection name when one was given.
            return Result.Failure("CNX0013", BuildContextKeys(dbType, settings.ConnectionName));
        }

        // Prefers the requested name, then the stored Id, then "Unknown".
        var connectionDisplayName = settings.ConnectionName ?? credentials.Id ?? "Unknown";

        // The Kerberos check runs before any network test, and its failure is returned directly.
        var preflight = _kerberosPreflight.Check(credentials, connectionDisplayName);
        if (!preflight.Ok)
            return preflight;

        // Test connection with spinner
        MaybeError<string> testResult = default;
        await Console.Status()
            .Spinner(Spinner.Known.Default)
            .StartAsync(TestingStatus, async ctx =>
            {
                // testResult is assigned inside the spinner callback and is read only after
                // StartAsync has been awaited.
                testResult = await _credentialsManager.TestCredentialsAsync(credentials);
            });

        // No hint is built on success or timeout. A timeout is reported by ReportTestResult as its
        // own error instead.
        var authHint = testResult.Ok || ConnectionTestTimeout.IsTimeout(testResult.Error)
            ? null
            : ConnectionTestAuthHint.Build(dbType, credentials, testResult.Error);
        return ReportTestResult(dbType.ToString(), connectionDisplayName, credentials, testResult, authHint);
    }

    private async Task<Result> TestEtlConnectionAsync(
        EtlPlatformManifest platform,
        string? connectionName,
        CancellationToken cancellationToken)
    {
        var typeLabel = platform.ConnectionTypeLabel;
        // A missing name becomes empty. The probe receives that, and failures then label it
        // "(default)".
        var requestedName = connectionName ?? string.Empty;

        // Exercise the live server. The probe re-loads the connection
        // inside the extractor subprocess, so any credential problem it reports is
        // authoritative by construction.
        Result<EtlConnectionProbeResult>? probe = null;
        await Console.Status()
            .Spinner(Spinner.Known.Default)
            .StartAsync(TestingStatus, async _ =>
            {
                probe = await _etlProbe.ProbeAsync(
                    platform.Name,
                    requestedName,
                    ProjectRoot ?? string.Empty,
                    cancellationToken);
            });

        // The null-forgiving access relies on the awaited spinner callback having set probe. A
        // probe error is passed through unchanged.
        if (!probe!.Ok)
            return Result.Failure(probe.Error);

        var verdict = probe.Data!;
        var resolvedName = verdict.Connection;

        // A null connection means the probe resolved none. This path fails without printing the
        // table, since there is no profile to show.
        if (resolvedName == null)
        {
            return Result.Failure(ConnectionTestErrors.CreateSourceTestFailure(
                typeLabel,
                requestedName.Length > 0 ? requestedName : "(default)",
                DescribeFailure(verdict),
                null));
        }

        if (requestedName.Length == 0 && !JsonEnvelope.IsActive)
            Console.MarkupLine(ConsoleFormatters.Bold($"Using default connection {resolvedName} for {typeLabel}"));

        // The verdict is converted to MaybeError so the ETL path shares ReportTestResult with the
        // database path. ETL failures never carry an auth hint.
        MaybeError<string> testResult = verdict.Ok
            ? MaybeError<string>.NoError()
            : MaybeError<string>.Failure(DescribeFailure(verdict));

        // Carry the probed fields so non-secret fields are reported, and declared
        // secrets masked in the output.
        return ReportTestResult(typeLabel, resolvedName, ProbedProfile(platform, resolvedName, verdict), testResult, null);
    }

    /// <summary>
    /// Username is taken from the "user" field or left empty. Fields keep the probe's order with
    /// ordinal keys, and SecretKeys come from the platform manifest.
    /// </summary>
    private static EtlPlatformCredentials ProbedProfile(
        EtlPlatformManifest platform,
        string resolvedName,
        EtlConnectionProbeResult verdict) => new()
    {
        Id = resolvedName,
        Platform = platform.Name,
        Username = verdict.Fields?.GetValueOrDefault("user") ?? string.Empty,
        Fields = new OrderedDictionary<string, object?>(
            (verdict.Fields ?? new Dictionary<string, string>())
                .Select(field => new KeyValuePair<string, object?>(field.Key, field.Value)),
            StringComparer.Ordinal),
        SecretKeys = platform.Connection?.SecretKeys
    };

    /// <summary>
    /// For example, Message "Failed" with failed steps bridge ("refused") and odbc (empty detail)
    /// gives "Failed", "bridge: refused" and "odbc" on separate lines. Passing steps are skipped.
    /// If nothing is left, the result is GenericTestFailure.
    /// </summary>
    private static string DescribeFailure(EtlConnectionProbeResult probe)
    {
        // JsonEnvelope.SetError consumers (VS Code's sourceConnections.test) only
        // receive error.message. Surface the probe's per-step outcomes (host
        // resolution, bridge reachability, the ODBC driver's own reason) instead of
        // a generic failure, so each failure class names itself.
        var stepDetails = probe.Steps
            .Where(step => !step.Ok)
            .Select(step => string.IsNullOrEmpty(step.Detail) ? step.Name : $"{step.Name}: {step.Detail}");
        var lines = new[] { probe.Message }.Concat(stepDetails).Where(line => !string.IsNullOrWhiteSpace(line));
        var message = string.Join(Environment.NewLine, lines);
        return message.Length > 0 ? message : GenericTestFailure;
    }

    private Result ReportTestResult(
        string typeLabel,
        string connectionDisplayName,
        DbCredentials credentials,
        MaybeError<string> testResult,
        string? authHint)
    {
        // The timeout check runs once here, and its result drives both the plain-text failure line
        // and the returned error.
        var errorMessage = testResult.Error ?? GenericTestFailure;
        var timeoutError = !testResult.Ok && ConnectionTestTimeout.IsTimeout(errorMessage)
            ? ConnectionTestErrors.CreateSourceTimeout(typeLabel, connectionDisplayName, errorMessage)
            : null;

        // In JSON mode, store result for envelope output
        if (JsonEnvelope.IsActive && testResult.Ok)
        {
            var maskedJson = ConnectionCommandUtils.SerializeCredentialsToJsonWithMaskedSecrets(credentials);
            JsonEnvelope.SetResult(new TestConnectionJsonResult(connectionDisplayName, typeLabel, maskedJson, true));
        }
        // In plain text mode, display table with all information
        else if (!JsonEnvelope.IsActive)
        {
            var table = ConsoleFormatters.CreateTable();
            table.AddColumn("Key");
            table.AddColumn("Value");

            ConsoleFormatters.AddSafeRow(table, "Connection name", connectionDisplayName);

            // Add empty row for separation
            table.AddEmptyRow();

            // Show masked credentials for both success and failure
            ConsoleFormatters.AddSafeRow(
                table,
                "Credentials",
                ConnectionCommandUtils.SerializeCredentialsToJsonWithMaskedSecrets(credentials));

            // Add empty row for separation
            table.AddEmptyRow();

            // Show test result
            table.AddRow(
                new Markup("Status"),
                new Markup(testResult.Ok
                    ? ConsoleFormatters.SuccessColor("Success")
                    : ConsoleFormatters.ErrorColor("Failed")));

            // Add error details if failed
            if (!testResult.Ok)
            {
                table.AddEmptyRow();
                ConsoleFormatters.AddSafeRow(table, "Error", testResult.Error);
            }

            Console.Write(table);

            // The table is followed by one summary line with the error code.
            if (!testResult.Ok)
                WritePlainTextConnectionTestFailure(typeLabel, connectionDisplayName, timeoutError);
        }

        // Return appropriate result based on test outcome
        if (!testResult.Ok)
        {
            // A timeout takes precedence, and the auth hint is attached only to the generic source
            // failure.
            if (timeoutError != null)
                return Result.Failure(timeoutError);

            // Always return failure so the exit code is non-zero — for both JSON and plain text mode.
            // The error details are already displayed (stored in JsonEnvelope or printed in the table above).
            return Result.Failure(ConnectionTestErrors.CreateSourceTestFailure(
                typeLabel,
                connectionDisplayName,
                errorMessage,
                authHint));
        }

        return Result.Success();
    }

    private void WritePlainTextConnectionTestFailure(
        string typeLabel,
        string connectionDisplayName,
        Error? timeoutError)
    {
        // With a timeout, the line shows its code and message, as in "Connection test failed
        // (CODE): message." Otherwise it uses the fixed CNX0025 text naming the type and
        // connection.
        var message = timeoutError is not null
            ? $"Connection test failed ({timeoutError.Code}): {timeoutError.Message}."
            : "Connection test failed (CNX0025): " +
              $"Failed to connect to {typeLabel} with connection {connectionDisplayName}.";
        Console.WriteLine(message);
    }
}
