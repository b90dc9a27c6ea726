/*
 * Sets up a Data Exchange Worker service in Snowpark Container Services and binds it to one source
 * database. ExecuteCommandAsync runs the steps in order: it checks inputs and credentials,
 * resolves the source connection from the project or from --source-connection, and reads the
 * status of any existing service. A gate then decides whether to exit early or recreate the
 * service. After that it prepares the orchestrator, provisions the source-access objects, drops
 * the old service when recreating, resolves the image, starts the service and waits until it runs.
 * Results go to console tables, or to the JSON envelope when JSON mode is active. The helper
 * readers each load the DEW config content again through dewService.ResolveConfig.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Databases.Snowflake.Models;
using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using System.IO.Abstractions;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Worker;

/// <summary>
/// Command for setting up a DEW running in Snowpark Container Services (SPCS)
/// that connects to a source database.
///
/// Usage in a migration project:
/// scai data worker setup --compute-pool MY_POOL
///
/// Usage outside a migration project:
/// scai data worker setup --compute-pool MY_POOL --source-connection my_source
/// </summary>
public class WorkerSetupCommand(
    CommandDependencies dependencies,
    DevChannelSpcsSetupHelper spcsSetupHelper,
    IWorkerSnowflakeService workerSnowService,
    IDewService dewService,
    IDatabaseOperationsFactory databaseOperationsFactory,
    IDoctorResultWriter doctorResultWriter,
    IFileSystem fileSystem)
    : SnowflakeSimpleCommandBase<WorkerSetupSettings>(dependencies)
{
    protected override string CommandName => "WorkerSetup";

    /// <summary>
    /// False because the command also works outside a migration project;
    /// ResolveSourceConnectionInfoAsync then needs --source-connection to find the source dialect
    /// and connection.
    /// </summary>
    protected override bool RequiresProject => false;

    /// <summary>
    /// Most options are sent only as presence flags, not as their values; ComputePool is sent as
    /// given, and NoEgress reports the --skip-egress switch.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(WorkerSetupSettings settings) => new
    {
        Component = "DEW",
        settings.ComputePool,
        CustomImage = !string.IsNullOrWhiteSpace(settings.CustomImage),
        SourceConnection = !string.IsNullOrWhiteSpace(settings.SourceConnection),
        NoEgress = settings.SkipEgress,
        Dcp = !string.IsNullOrWhiteSpace(settings.Dcp),
        ExternalAccessIntegration = settings.ExternalAccessIntegration is not null,
        SourceSecret = settings.SourceSecret is not null,
        Affinity = !string.IsNullOrWhiteSpace(settings.Affinity),
    };

    /// <summary>Label shared by the pre-deploy header and deployed-state tables.</summary>
    private const string SourceHostLabel = "Source Host";

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, WorkerSetupSettings settings, CancellationToken cancellationToken)
    {
        // Checked before any Snowflake call, so a missing compute pool fails without touching the
        // account.
        if (string.IsNullOrWhiteSpace(settings.ComputePool))
        {
            return Result.Failure(ScErrors.DataMigration.ComputePoolRequired);
        }

        // Comes from the base command; null means no Snowflake connection could be resolved, and
        // every later step needs these credentials.
        var snowflakeCredentials = ResolvedSnowflakeCredentials;
        if (snowflakeCredentials is null)
        {
            return Result.Failure(ScErrors.SnowflakeAuthentication.NoCredentialsFound);
        }

        // The warehouse comes from the Snowflake connection, not from an option; it is shown in
        // the header and passed to StartServiceIfNeededAsync.
        var warehouseName = snowflakeCredentials.Warehouse;
        if (string.IsNullOrWhiteSpace(warehouseName))
        {
            return Result.Failure(ScErrors.DataMigration.WarehouseRequired);
        }

        // Requested affinity wins; otherwise the project's metadata.
        var effectiveAffinity = ProjectMetadata.ResolveEffectiveAffinity(settings.Affinity);

        // The source is resolved before anything is shown or provisioned, so an unknown connection
        // or unsupported dialect fails early. Later steps still check sourceInfo for null and, if
        // it is null, skip provisioning and use the start overload that takes no source
        // parameters.
        var sourceResolve = await ResolveSourceConnectionInfoAsync(settings, cancellationToken);
        if (!sourceResolve.Ok)
        {
            return Result.Failure(sourceResolve.Error);
        }
        var sourceInfo = sourceResolve.Data;

        // DCP mode is on only for a non-blank --dcp value. It changes the provisioning spinner
        // text and whether cancellation propagates from provisioning.
        var useDcp = !string.IsNullOrWhiteSpace(settings.Dcp);

        // The sanitized name is computed once and reused for the status lookup, the Kerberos
        // secret names, the drop, the start and the readiness wait, so they all refer to the same
        // service.
        var resolvedServiceName = SnowflakeWorkerService.SanitizeServiceName(settings.ServiceName);
        // The raw status passes through the setup helper's dev-image adjustment before the header,
        // the source-binding check or the gate reads it.
        var existingStatus = spcsSetupHelper.ClearVersionDriftForDevImages(
            await this.Console.RunWithSpinnerAsync(
                "Checking for an existing Data Exchange Worker Service...",
                () => workerSnowService.GetStatusAsync(snowflakeCredentials, resolvedServiceName, cancellationToken)));

        // Headers and tables are written only in human mode, so nothing breaks the JSON envelope's
        // output.
        if (!JsonEnvelope.IsActive)
        {
            // Holds a single "Source Host" row, such as host "db1" and port 1433 rendered as
            // "db1:1433"; it is null when no source was resolved.
            var hostForPanel = sourceInfo is null
                ? null
                : new List<(string, string)> { (SourceHostLabel, $"{sourceInfo.Host}:{sourceInfo.Port}") };

            DataSetupConsole.WriteSetupHeader(
                this.Console,
                "Data Exchange Worker Setup",
                settings.ComputePool,
                warehouseName,
                settings.CustomImage,
                DataConnectionIdentity.For(
                    ResolvedSnowflakeConnectionId,
                    settings.SourceConnection,
                    SnowConvertMetadata.MigrationSchema,
                    effectiveAffinity),
                hostForPanel);

            // A successful status lookup is treated as an existing deployment, so its
            // configuration is shown as a second table under the requested one.
            if (existingStatus.Ok)
            {
                // Falls back to the requested host row when the status carries no deployed source.
                // A deployed source with a null port shows only the host, for example "db1" rather
                // than "db1:".
                var deployedHost = existingStatus.DeployedSource is null
                    ? hostForPanel
                    : new List<(string, string)>
                    {
                        (SourceHostLabel, existingStatus.DeployedSource.Port is { } p
                            ? $"{existingStatus.DeployedSource.Host}:{p}"
                            : existingStatus.DeployedSource.Host),
                    };
                // The deployed table uses the deployed affinity instead of effectiveAffinity, so a
                // reader can compare what is running with what was asked for.
                this.Console.MarkupLine("Currently deployed:");
                DataSetupConsole.WriteConfigTable(
                    this.Console,
                    settings.ComputePool,
                    warehouseName,
                    settings.CustomImage,
                    DataConnectionIdentity.For(
                        ResolvedSnowflakeConnectionId,
                        settings.SourceConnection,
                        SnowConvertMetadata.MigrationSchema,
                        existingStatus.DeployedAffinity),
                    deployedHost);

                this.Console.Spacing(1);
            }
        }

        // Deployed binding is immutable (set at CREATE); reject a different requested source.
        if (existingStatus.Ok && !settings.Yes && sourceInfo is not null)
        {
            // If the status carries no deployed binding, nothing can be compared and the check is
            // skipped. Passing --yes also skips this refusal.
            var deployed = existingStatus.DeployedSource;
            // The binding is compared on engine, host, port, database and project id; any
            // difference stops setup before any object is created or dropped.
            if (deployed is not null && deployed.DiffersFrom(sourceInfo.EngineName, sourceInfo.Host, sourceInfo.Port, sourceInfo.Database, sourceInfo.ProjectId))
            {
                // Built only so that both bindings can be rendered side by side in the error
                // details.
                var requested = new SpcsSourceBinding(sourceInfo.EngineName, sourceInfo.Host, sourceInfo.Port, sourceInfo.Database, sourceInfo.ProjectId);
                return Result.Failure(ScErrors.DataMigration.WorkerBoundToAnotherSource,
                    ("deployedSource", deployed.ToString()),
                    ("requestedSource", requested.ToString()));
            }
        }

        // Only a warning: without --yes an existing worker goes to the gate, which can exit early,
        // so a --dcp tunnel requested now would never be applied.
        if (useDcp && existingStatus.Ok && !settings.Yes)
        {
            Logger.LogWarning("--dcp {Proxy} not applied: the worker is already deployed and --yes was not passed", settings.Dcp);
            if (!JsonEnvelope.IsActive)
            {
                this.Console.Warning("--dcp is applied only when the worker is created. Re-run with --yes to recreate it with the tunnel.");
            }
        }

        // The gate receives the console and the JSON envelope so it can ask or report in either
        // mode. EarlyExitJson is a lambda, so its payload is built only if the gate actually exits
        // early in JSON mode.
        var gate = new SpcsSetupGate(this.Console, JsonEnvelope);
        var decision = gate.Evaluate(
            status: existingStatus,
            yes: settings.Yes,
            context: new SpcsSetupContext(
                ServiceLabel: "Data Exchange Worker Service",
                AlreadyDeployedMessage: "A Data Exchange Worker Service is already deployed. Its affinity, source connection, and image are fixed when the service is created, so setup will not change the running service.",
                EarlyExitJson: () => new
                {
                    settings.ComputePool,
                    ProvisionsSourceAccess = false,
                    StartsNewService = true,
                    AlreadyDeployed = true,
                    CurrentVersion = existingStatus.DeployedVersion,
                    TargetVersion = existingStatus.TargetVersion,
                    Affinity = existingStatus.DeployedAffinity,
                    ProjectedSource = DataConnectionIdentity.For(
                        ResolvedSnowflakeConnectionId,
                        settings.SourceConnection,
                        SnowConvertMetadata.MigrationSchema,
                        effectiveAffinity),
                }));

        // An early exit counts as success and leaves the running service, its grants and its
        // source-access objects unchanged.
        if (decision == SpcsSetupGate.Decision.ExitEarly)
        {
            return Result.Success();
        }

        // Recreating controls three later steps: reading the prior spec, dropping the service
        // before the new start, and the wording and "recreated" flag of the final output.
        var recreating = decision == SpcsSetupGate.Decision.Recreate;

        // The orchestrator schema is needed before anything else, and its failure result is
        // returned unchanged. The command text is passed for the message shown to the user.
        var toolsSchemaResult = await DataEnvironmentSetup.EnsureOrchestratorSetUpAsync(workerSnowService, snowflakeCredentials, "scai data worker setup", cancellationToken);
        if (!toolsSchemaResult.Ok)
        {
            return toolsSchemaResult;
        }

        // These checks only report grant problems; their outcome never stops setup, and they are
        // skipped in JSON mode.
        await RunGrantsChecksAsync(cancellationToken);

        // The compute pool must be running before the service can start.
        // settings.ResumeComputePool is passed through, and a failure is reported as
        // WorkerServiceSetupFailed.
        var resumeResult = await DataEnvironmentSetup.EnsureComputePoolResumedAsync(
            workerSnowService,
            this.Console,
            snowflakeCredentials,
            settings.ComputePool,
            settings.ResumeComputePool,
            ScErrors.DataMigration.WorkerServiceSetupFailed,
            cancellationToken);
        if (!resumeResult.Ok)
        {
            return resumeResult;
        }

        // The returned value is not checked here, so setup continues to source-access provisioning
        // after the wait ends.
        await DataEnvironmentSetup.WaitForOrchestratorReadyAsync(
            this.Console,
            () => workerSnowService.WaitForReadyAsync(snowflakeCredentials, cancellationToken));

        // Stays null when no source was resolved. That null selects the plain service start below
        // and leaves the source-related JSON fields null.
        SourceAccessResult? accessResult = null;
        // The same metadata database is used for provisioning and for deriving the Kerberos secret
        // names, so the names printed and the names mounted into the service agree.
        var metadataDatabase = SnowConvertMetadata.DatabaseName;

        // The auth mode is compared case-insensitively, so "Windows_Auth" also selects the
        // keytab/krb5 path.
        var windowsAuth = sourceInfo is not null
            && string.Equals(sourceInfo.AuthMode, "windows_auth", StringComparison.OrdinalIgnoreCase);

        if (sourceInfo is not null)
        {
            // A refusal from the Cloud Direct section of the DEW config aborts setup before any
            // secret, rule or integration is created; without DEW content there is no Cloud Direct
            // setup and no refusal.
            var cloudDirect = ReadCloudDirectSetup();
            var cloudDirectRefusal = cloudDirect?.Refusal;
            if (cloudDirectRefusal is not null)
            {
                return Result.Failure(ScErrors.DataMigration.CloudDirectWorkerSetupIncomplete, ("detail", cloudDirectRefusal));
            }

            // Both values are null when there is no DEW config or when the section is empty, so
            // the request then carries no extra secrets or egress hosts.
            var cloudDirectSecrets = ReadCloudDirectSecrets();
            var cloudDirectEgressHosts = ReadCloudDirectEgressHosts();
            // S3 and GCS fields are passed as null when Cloud Direct is absent, and GcsEgress
            // defaults to false. --external-access-integration and --source-secret let existing
            // objects be reused instead of created.
            var request = new SourceAccessRequest(
                sourceInfo.DbType.ToString(),
                sourceInfo.Host,
                sourceInfo.Port,
                sourceInfo.Username,
                sourceInfo.Password,
                metadataDatabase,
                resolvedServiceName,
                WindowsAuth: windowsAuth,
                CloudDirectSecrets: cloudDirectSecrets,
                CloudDirectEgressHosts: cloudDirectEgressHosts,
                S3Region: cloudDirect?.S3?.Region,
                S3AccessKeyId: cloudDirect?.S3?.AccessKeyId,
                S3SecretAccessKey: cloudDirect?.S3?.SecretAccessKey,
                S3SessionToken: cloudDirect?.S3?.SessionToken,
                S3BucketName: cloudDirect?.S3?.BucketName,
                GcsCredentialJson: cloudDirect?.GcsCredentialJson,
                GcsEgress: cloudDirect?.GcsEgress ?? false,
                DcpProxyName: settings.Dcp,
                ExistingEaiName: settings.ExternalAccessIntegration,
                ExistingSecretFqn: settings.SourceSecret);
            // With --skip-egress the call only derives object names; otherwise it creates the
            // secret, network rule and EAI, plus the DCP rule, EAI and proxy when --dcp is set.
            try
            {
                accessResult = await this.Console.RunWithSpinnerAsync(
                    settings.SkipEgress
                        ? "Deriving source-access object names (--skip-egress)..."
                        : useDcp
                            ? "Provisioning source-access objects (SECRET / RULES / EAIs / PROXY). Creating a proxy also issues account certificates..."
                            : "Provisioning source-access objects (SECRET / NETWORK RULE / EAI)...",
                    () => workerSnowService.EnsureSourceAccessAsync(
                        snowflakeCredentials, request, settings.SkipEgress, cancellationToken));
            }
            catch (Exception e) when (!useDcp || e is not OperationCanceledException)
            {
                // The filter lets an OperationCanceledException escape only on the DCP path. Off
                // that path every exception, cancellation included, becomes a
                // WorkerSourceAccessProvisioningFailed result carrying the exception message.
                Logger.LogError(e, "Failed to provision source-access objects");
                return Result.Failure(ScErrors.DataMigration.WorkerSourceAccessProvisioningFailed, ("message", e.Message));
            }

            if (!JsonEnvelope.IsActive)
            {
                // Windows: no password secret is created; print the deterministic keytab/krb5 names.
                if (windowsAuth)
                {
                    // Both names are built only from the metadata database and the service name,
                    // and the same builders run again when sourceParams is assembled, so the
                    // printed and mounted names match.
                    var keytabName = SnowflakeSourceAccessSetup.BuildKerberosKeytabSecretFqn(metadataDatabase, resolvedServiceName);
                    var krb5Name = SnowflakeSourceAccessSetup.BuildKerberosKrb5SecretFqn(metadataDatabase, resolvedServiceName);
                    WriteProvisionedObjects(
                        settings.SkipEgress,
                        keytabName + " and " + krb5Name,
                        accessResult,
                        sourceInfo,
                        request.CloudDirectEgressHosts,
                        ("Keytab secret", keytabName),
                        ("krb5.conf secret", krb5Name));
                    // The keytab and krb5.conf secrets are not created by this command, so the
                    // service can start only after the user creates them.
                    this.Console.Warning("Windows authentication does not create a SQL password secret. Create the keytab and krb5.conf GENERIC_STRING secrets before the service starts, and add the domain controller to the network rule.");

                    // --source-secret has no effect with Windows authentication.
                    if (settings.SourceSecret is not null)
                    {
                        this.Console.Warning("--source-secret is ignored with Windows authentication, which mounts the keytab secrets instead.");
                    }
                }
                else
                {
                    // The SQL password secret always comes first; rows for the S3 key, S3 session
                    // and GCS secrets are added only when provisioning returned those names.
                    var rows = new List<(string Type, string Name)>
                    {
                        ("Secret", accessResult.SecretFqn),
                    };
                    if (accessResult.S3SecretFqn is not null)
                    {
                        rows.Add(("S3 Secret", accessResult.S3SecretFqn));
                    }
                    if (accessResult.S3SessionSecretFqn is not null)
                    {
                        rows.Add(("S3 Session", accessResult.S3SessionSecretFqn));
                    }
                    if (accessResult.GcsSecretFqn is not null)
                    {
                        rows.Add(("GCS Secret", accessResult.GcsSecretFqn));
                    }
                    // The secret name is passed separately because the --skip-egress message names
                    // it without drawing the table.
                    WriteProvisionedObjects(
                        settings.SkipEgress,
                        accessResult.SecretFqn,
                        accessResult,
                        sourceInfo,
                        request.CloudDirectEgressHosts,
                        rows.ToArray());
                }
                this.Console.Spacing(1);
            }
        }

        // Stays null unless recreating. A null spec means env entries and secret mounts added by
        // hand to the old service are not carried into the new one.
        string? priorSpec = null;
        if (recreating)
        {
            // The spec must be read before the drop below, because after the drop it no longer
            // exists.
            var deployedSpec = await workerSnowService.GetDeployedSpecAsync(snowflakeCredentials, resolvedServiceName, cancellationToken);
            priorSpec = deployedSpec;
            if (priorSpec is null)
            {
                this.Console.Warning("Could not read the current spec; hand-added env and secret mounts will not be carried over.");
            }

            // The old service is dropped, not just stopped, so the start call that follows creates
            // it again with the new binding, image and affinity.
            var dropResult = await this.Console.RunWithSpinnerAsync(
                SpcsUpgradeGate.FormatRecreateStartingMessage("Data Exchange Worker Service", existingStatus),
                () => workerSnowService.StopAsync(snowflakeCredentials, resolvedServiceName, drop: true, cancellationToken));
            // A failed drop ends the command before the image is prepared, so the old service is
            // not replaced when it was not removed; a null error text becomes "Unknown error".
            if (!dropResult.Ok)
            {
                Logger.LogError("Failed to drop Data Exchange Worker Service for recreate: {Error}", dropResult.Error);
                return Result.Failure(ScErrors.DataMigration.WorkerServiceSetupFailed, ("message", dropResult.Error ?? "Unknown error"));
            }
        }

        // Custom image resolution happens after provisioning and the optional drop. Its result,
        // not the raw --custom-image value, is what the service starts with.
        var imageResolveResult = await this.Console.ResolveCustomImageForSetupWithSpinnerAsync(
            spcsSetupHelper, spinnerMessage: "Preparing Data Exchange Worker image...",
            customImage: settings.CustomImage, devImageName: "data-exchange-worker",
            snowConnectionName: ResolvedSnowflakeConnectionId,
            credentials: snowflakeCredentials, cancellationToken: cancellationToken);
        if (!imageResolveResult.Ok)
        {
            return Result.Failure(imageResolveResult.Error);
        }

        var customImage = imageResolveResult.Data;
        // The target version is derived from the resolved image and the status target; it feeds
        // the recreated message and the JSON "image" field.
        var recreatedVersion = SpcsUpgradeGate.ResolveSetupTargetVersion(customImage, existingStatus.TargetVersion);

        MaybeError<string> setupResult;
        // Both values must be present to start the service with a source binding; otherwise the
        // shorter overload starts it without source parameters, EAIs or affinity.
        if (accessResult is not null && sourceInfo is not null)
        {
            // Deployment-owned TLS settings from the DEW config.
            var dew = ReadDewContent();
            // The TLS settings are null when there is no DEW config, so tls?.Encrypt and
            // tls?.MinTlsVersion are passed as null.
            var tls = dew is not null ? DewConfigReader.ReadSpcsSynapseTlsSettings(dew) : null;
            // The arguments are positional and their order must match the record's declaration.
            // The Kerberos secret names are null unless Windows authentication is used, and
            // priorSpec carries hand-added mounts into the recreated service.
            var sourceParams = new SourceServiceParams(
                sourceInfo.Host,
                sourceInfo.Port,
                sourceInfo.Database,
                accessResult.SecretFqn,
                sourceInfo.EngineName,
                sourceInfo.Encrypt,
                sourceInfo.TrustServerCertificate,
                sourceInfo.Authentication,
                sourceInfo.PoolType,
                sourceInfo.AuthMode,
                ReadExtractionEnvironment(),
                accessResult.CloudDirectSecretFqns,
                sourceInfo.KerberosPrincipal,
                windowsAuth ? SnowflakeSourceAccessSetup.BuildKerberosKeytabSecretFqn(metadataDatabase, resolvedServiceName) : null,
                windowsAuth ? SnowflakeSourceAccessSetup.BuildKerberosKrb5SecretFqn(metadataDatabase, resolvedServiceName) : null,
                accessResult.S3SecretFqn,
                accessResult.S3SessionSecretFqn,
                accessResult.GcsSecretFqn,
                priorSpec,
                settings.DriverStageReference,
                tls?.Encrypt,
                tls?.MinTlsVersion,
                sourceInfo.ProjectId,
                sourceInfo.Location);
            // The service EAI names from provisioning are passed, so the new service can reach the
            // source host and any Cloud Direct egress hosts.
            setupResult = await this.Console.RunWithSpinnerAsync(
                "Setting up Data Exchange Worker Service...",
                () => workerSnowService.StartServiceIfNeededAsync(
                    snowflakeCredentials,
                    resolvedServiceName,
                    settings.ComputePool,
                    warehouseName,
                    sourceParams,
                    accessResult.ServiceEaiNames,
                    customImage,
                    effectiveAffinity,
                    cancellationToken));
        }
        else
        {
            // This start has no source parameters, secrets or affinity; it is reached only when no
            // source connection was resolved.
            setupResult = await this.Console.RunWithSpinnerAsync(
                "Setting up Data Exchange Worker Service...",
                () => workerSnowService.StartServiceIfNeededAsync(
                    snowflakeCredentials,
                    resolvedServiceName,
                    settings.ComputePool,
                    warehouseName,
                    customImage,
                    cancellationToken));
        }

        // A null error message is replaced with "Unknown error" so the failure details always have
        // text.
        if (!setupResult.Ok)
        {
            Logger.LogError("Failed to set up Data Exchange Worker Service: {Error}", setupResult.Error);
            return Result.Failure(ScErrors.DataMigration.WorkerServiceSetupFailed, ("message", setupResult.Error ?? "Unknown error"));
        }

        // The gate polls until the service is running and supplies its own timeout and poll
        // interval. On failure its message includes a command line from RecreateCommand that
        // repeats the same options.
        var readinessGate = await SpcsServiceRunningGate.WaitAsync(
            this.Console,
            Logger,
            serviceDisplayName: "Data Exchange Worker Service",
            notRunningError: ScErrors.DataMigration.WorkerServiceNotRunning,
            recreateCommand: RecreateCommand(settings),
            waitForRunning: (timeout, pollInterval, onProgress) => workerSnowService.WaitForServiceRunningAsync(
                snowflakeCredentials, resolvedServiceName, timeout, pollInterval, onProgress, cancellationToken));
        // The gate's failure result is returned as is, so no success panel or JSON result is
        // produced for a service that is not running.
        if (!readinessGate.Ok)
        {
            return readinessGate;
        }

        // Tunnel objects exist but nothing connects yet; the agent needs a bootstrap token from the proxy's owner.
        if (accessResult?.ProxyName is not null && !JsonEnvelope.IsActive)
        {
            // The proxy name is escaped because Spectre markup would treat brackets in it as tags.
            this.Console.MarkupLine(
                "Tunnel objects are ready for [bold]" + accessResult.ProxyName.EscapeMarkup() + "[/]. The agent needs a bootstrap token in the file below; whoever owns the proxy provides it.");
            this.Console.MarkupLine(
                "On a host in the source's network with outbound 443:");
            // A literal shell example shown dimmed; the backslash-newline pairs keep it copyable
            // as one multi-line command.
            this.Console.MarkupLine(
                "[dim]  docker run -d --name dcp-agent --restart unless-stopped \\\n    -v /etc/dcp-agent/secrets:/etc/dcp-agent/secrets:ro \\\n    snowflakedb/dcp-client:latest[/]");
            this.Console.MarkupLine(
                "Once it runs, [bold]DESCRIBE DATA CONNECTIVITY PROXY " + accessResult.ProxyName.EscapeMarkup()
                + "[/] should report AGENT_HEALTH = HEALTHY. Then confirm the route to the source; every stage should be SUCCESS:");
            // The route check call is built from the metadata database, the proxy and the source
            // address in host:port form, then escaped before being shown.
            this.Console.MarkupLine(
                "[dim]  SELECT STAGE, STATUS, REASON FROM TABLE("
                + SnowflakeSourceAccessSetup.BuildRouteCheckCall(metadataDatabase, accessResult.ProxyName, $"{sourceInfo?.Host}:{sourceInfo?.Port}").EscapeMarkup()
                + ");[/]");

            this.Console.Spacing(1);
        }

        if (JsonEnvelope.IsActive)
        {
            // The JSON payload is written only after a successful start, so serviceCreated is
            // always true here. previousImage reports the version that was deployed before this
            // run.
            JsonEnvelope.SetResult(new
            {
                computePool = settings.ComputePool,
                warehouse = warehouseName,
                customImage = string.IsNullOrWhiteSpace(settings.CustomImage) ? null : settings.CustomImage,
                secretFqn = accessResult?.SecretFqn,
                networkRuleFqn = accessResult?.RuleFqn,
                externalAccessIntegration = accessResult?.EaiName,
                // DCP objects; null off the --dcp path. With Proxy set, the agent bootstrap step still applies.
                dcpNetworkRuleFqn = accessResult?.DcpRuleFqn,
                dcpExternalAccessIntegration = accessResult?.DcpEaiName,
                proxy = accessResult?.ProxyName,
                serviceCreated = true,
                recreated = recreating,
                previousImage = existingStatus.DeployedVersion,
                image = recreatedVersion,
                source = DataConnectionIdentity.For(
                    ResolvedSnowflakeConnectionId,
                    settings.SourceConnection,
                    SnowConvertMetadata.MigrationSchema,
                    effectiveAffinity),
            });
        }
        else
        {
            // The success text differs between a recreate, which includes the new version, and a
            // first setup.
            this.Console.SuccessPanel(
                recreating
                    ? SpcsUpgradeGate.FormatRecreatedMessage("Data Exchange Worker Service", recreatedVersion)
                    : "Data Exchange Worker Service set up successfully.");
            // The service keeps running after setup, so the user is reminded of the stop command.
            this.Console.Warning(
                "Remember to stop the Data Exchange Worker Service when it is no longer needed: scai data worker stop");
            this.Console.Spacing(1);
        }

        return Result.Success();
    }

    /// <summary>
    /// Builds the command line that recreates the service with the same options.
    /// </summary>
    private static string RecreateCommand(WorkerSetupSettings settings) =>
        SpcsSetupRecreateCommand.ForWorker(settings.ComputePool)
            .Option("--service-name", settings.ServiceName)
            .Option("--source-connection", settings.SourceConnection)
            .Option("--affinity", settings.Affinity)
            .Option("--custom-image", settings.CustomImage)
            .Switch("--skip-egress", settings.SkipEgress)
            .Option("--dcp", settings.Dcp)
            .Option("--external-access-integration", settings.ExternalAccessIntegration)
            .Option("--source-secret", settings.SourceSecret)
            .Option("--driver-stage", settings.DriverStage)
            .Build();

    /// <summary>
    /// Skipped in JSON mode and without Snowflake credentials; any problems found are only written
    /// out and never returned to the caller.
    /// </summary>
    private async Task RunGrantsChecksAsync(CancellationToken cancellationToken)
    {
        if (JsonEnvelope.IsActive || this.ResolvedSnowflakeCredentials is null)
            return;

        // The checks run through the database operations factory with the resolved Snowflake
        // credentials and the command's logger.
        var checks = await this.Console.RunWithSpinnerAsync(
            "Running doctor checks...",
            () => DoctorChecksHelpers.RunSnowflakeGrantsChecksAsync(
                this.ResolvedSnowflakeCredentials,
                databaseOperationsFactory,
                Logger,
                cancellationToken));

        // An empty list writes nothing, so a clean account adds no extra output.
        if (checks.Count > 0)
        {
            doctorResultWriter.WriteCompactChecks(checks);
        }
    }

    /// <summary>
    /// Resolves the source connection the worker binds to.
    /// </summary>
    private async Task<Result<WorkerSourceConnection>> ResolveSourceConnectionInfoAsync(WorkerSetupSettings settings, CancellationToken cancellationToken)
    {
        // Set in both branches below or the method returns early, so sourceDialect.Value further
        // down always has a value.
        SourceDialect? sourceDialect;

        // Under a project the dialect comes from the project; outside, it is discovered from --source-connection.
        if (ProjectMetadata is null)
        {
            // Outside a project there is nothing to infer a source from, so --source-connection is
            // required and "default" is reported as the name.
            if (string.IsNullOrWhiteSpace(settings.SourceConnection))
            {
                return Result<WorkerSourceConnection>.Failure(
                    ScErrors.DataMigration.WorkerSourceConnectionUnresolvable,
                    ("connectionName", "default"),
                    ("reason", "running outside a migration project requires --source-connection <source-connection>"));
            }

            // The connection name alone does not say which engine it belongs to, so each dialect's
            // credential store is tried in turn.
            sourceDialect = await DiscoverSourceDialectAsync(settings.SourceConnection);
            if (sourceDialect is null)
            {
                return Result<WorkerSourceConnection>.Failure(
                    ScErrors.DataMigration.WorkerSourceConnectionUnresolvable,
                    ("connectionName", settings.SourceConnection),
                    ("reason", "no source connection with this name is configured"));
            }
        }
        else
        {
            // An Unknown dialect cannot be mapped to a driver or a DbType, so setup stops here.
            if (ProjectMetadata.SourceDialect == SourceDialect.Unknown)
            {
                return Result<WorkerSourceConnection>.Failure(
                    ScErrors.DataMigration.WorkerSourceConnectionUnresolvable,
                    ("connectionName", settings.SourceConnection ?? "default"),
                    ("reason", "source platform could not be determined; run 'scai data worker setup' inside a migration project"));
            }
            sourceDialect = ProjectMetadata.SourceDialect;
        }

        // Setup is supported only when the dialect maps to a DbType and that engine has runtime
        // driver download hosts; otherwise the dialect is reported as unsupported.
        var dbType = sourceDialect.Value.ToDbType();
        // ToDbType() returns a Nullable<DbType>
        if (!dbType.HasValue || !SnowflakeSourceAccessSetup.HasRuntimeDriverDownloadHosts(dbType.Value.ToString()))
        {
            return Result<WorkerSourceConnection>.Failure(
                ScErrors.DataMigration.WorkerSetupUnsupportedSource,
                ("dialect", sourceDialect.Value.ToString()));
        }

        // An explicit --source-connection wins over the project's pinned connection.
        var connectionName = string.IsNullOrWhiteSpace(settings.SourceConnection)
            ? ProjectMetadata?.SourceConnection
            : settings.SourceConnection;

        // Receives the --source-connection value, or the project's pinned connection when no
        // option was given. ProjectRoot and ProjectMetadata let the resolver look up the
        // connection inside the project.
        var connection = await ConnectionResolver.ResolveSourceConnectionAsync(
            connectionName, sourceDialect, ProjectMetadata, ProjectRoot);

        if (!connection.Ok)
        {
            // "default" is shown when neither an option nor the project named a connection.
            var name = connectionName ?? "default";
            Logger.LogError("Failed to resolve source connection '{Name}': {Error}", name, connection.Error?.Message);
            return Result<WorkerSourceConnection>.Failure(
                ScErrors.DataMigration.WorkerSourceConnectionUnresolvable,
                ("connectionName", name),
                ("reason", connection.Error?.Message ?? "connection not found"));
        }

        // The resolver returns the credential id together with the engine type, and both are
        // needed to form the qualified credentials id.
        var (credId, connectionDbType) = connection.Data;

        // Credentials are loaded from the engine-specific store, so the same id under another
        // engine would not be found.
        var credentials = await dependencies.CredentialsManager.LoadCredentialsAsync(
            new QualifiedCredentialsId { DbType = connectionDbType, Id = credId });
        if (credentials is null)
        {
            return Result<WorkerSourceConnection>.Failure(
                ScErrors.DataMigration.WorkerSourceConnectionUnresolvable,
                ("connectionName", connectionName ?? "default"),
                ("reason", "credentials could not be loaded"));
        }

        // The display name falls back to the credential id when no connection name was given. The
        // extracted value is what provides host, port, database and auth mode to the rest of
        // setup.
        var extract = dewService.ExtractWorkerSourceConnection(
            credentials, connectionDbType, connectionName ?? credId);
        if (!extract.Ok)
        {
            return Result<WorkerSourceConnection>.Failure(extract.Error);
        }

        return Result<WorkerSourceConnection>.Success(extract.Data);
    }

    /// <summary>
    /// Tries each SourceDialect in enum order and returns the first one whose store has credentials
    /// under this name, so a name present for two engines resolves to the earlier one. Dialects
    /// with no DbType are skipped, and load errors are logged at debug level before the next
    /// dialect is tried; the result is null if none match.
    /// </summary>
    private async Task<SourceDialect?> DiscoverSourceDialectAsync(string connectionName)
    {
        foreach (var dialect in Enum.GetValues<SourceDialect>())
        {
            var dbType = dialect.ToDbType();
            if (dbType is null) continue;
            try
            {
                var creds = await dependencies.CredentialsManager.LoadCredentialsAsync(
                    new QualifiedCredentialsId { DbType = dbType.Value, Id = connectionName });
                if (creds is not null) return dialect;
            }
            catch (Exception e)
            {
                Logger.LogDebug(e,
                    "Could not load {DbType} credentials for source connection '{Connection}'",
                    dbType, connectionName);
            }
        }
        return null;
    }

    /// <summary>Renders provisioned source-access objects as a table; under --skip-egress, only names reused.</summary>
    private void WriteProvisionedObjects(
        bool skipEgress,
        string existingSecret,
        SourceAccessResult accessResult,
        WorkerSourceConnection sourceInfo,
        IReadOnlyList<string>? cloudDirectEgressHosts,
        params (string Type, string Name)[] secrets)
    {
        // Under --skip-egress nothing was created, so only the reused secret and EAI names are
        // printed and the table is skipped.
        if (skipEgress)
        {
            this.Console.MarkupLine($"Provisioning skipped; using existing [bold]{existingSecret.EscapeMarkup()}[/] / [bold]{accessResult.EaiName.EscapeMarkup()}[/]");
            return;
        }

        // The first column is fixed at 20 characters wide so the type labels line up.
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Provisioned Object")).Width(20))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Name")));

        // Secret rows come first, in the order the caller passed them.
        foreach (var (type, name) in secrets)
        {
            ConsoleFormatters.AddConfigRow(table, type, name);
        }

        ConsoleFormatters.AddConfigRow(table, "Network Rule", accessResult.RuleFqn);
        ConsoleFormatters.AddConfigRow(table, "EAI", accessResult.EaiName);

        // A proxy name means the DCP path was taken. The DCP rule and EAI fall back to "-" when
        // provisioning returned no name.
        if (accessResult.ProxyName is not null)
        {
            ConsoleFormatters.AddConfigRow(table, "DCP Network Rule", accessResult.DcpRuleFqn ?? "-");
            ConsoleFormatters.AddConfigRow(table, "DCP EAI", accessResult.DcpEaiName ?? "-");
            ConsoleFormatters.AddConfigRow(table, "Proxy", accessResult.ProxyName);
            // The machine behind the proxy, not the DCP host itself.
            ConsoleFormatters.AddConfigRow(table, "Tunnelled Host", $"{sourceInfo.Host}:{sourceInfo.Port}");
        }
        else
        {
            // Without a proxy the source address itself is what the network rule allows.
            ConsoleFormatters.AddConfigRow(table, "Allowed Host", $"{sourceInfo.Host}:{sourceInfo.Port}");
        }

        // Cloud Direct egress hosts.
        foreach (var host in cloudDirectEgressHosts ?? Array.Empty<string>())
        {
            // Each egress host gets its own "Allowed Host" row after the source host.
            ConsoleFormatters.AddConfigRow(table, "Allowed Host", host);
        }

        // Cloud Direct secrets.
        if (accessResult.CloudDirectSecretFqns is { Count: > 0 } cloudDirectSecrets)
        {
            // Only the secret names are shown; the dictionary keys are not printed.
            foreach (var secret in cloudDirectSecrets.Values)
            {
                ConsoleFormatters.AddConfigRow(table, "Secret", secret);
            }
        }

        // The table is written once, after every row has been added.
        this.Console.Write(table);
    }

    /// <summary>
    /// Reads the extraction environment from the resolved DEW config; null when it has none.
    /// </summary>
    private IReadOnlyDictionary<string, string>? ReadExtractionEnvironment()
    {
        // Each reader loads the DEW config again on its own, so one setup run resolves it several
        // times.
        var content = ReadDewContent();
        if (content is null)
        {
            return null;
        }

        var environment = DewConfigReader.ReadSpcsExtractionEnvironment(content);
        // An empty environment is returned as null, so the service parameters treat "no section"
        // and "empty section" the same way.
        return environment.Count > 0 ? environment : null;
    }

    /// <summary>Scans the resolved DEW YAML's scai.cloud_direct_secrets block (fully-qualified secret names).</summary>
    private IReadOnlyDictionary<string, string>? ReadCloudDirectSecrets()
    {
        var content = ReadDewContent();
        if (content is null)
        {
            return null;
        }

        var secrets = DewConfigReader.ReadSpcsCloudDirectSecrets(content);
        // Returned as null when empty, so the source-access request carries no Cloud Direct
        // secrets.
        return secrets.Count > 0 ? secrets : null;
    }

    /// <summary>
    /// Reads the Cloud Direct egress hosts from the resolved DEW config; null when it has none.
    /// </summary>
    private IReadOnlyList<string>? ReadCloudDirectEgressHosts()
    {
        var content = ReadDewContent();
        if (content is null)
        {
            return null;
        }

        var hosts = DewConfigReader.ReadSpcsCloudDirectEgressHosts(content);
        // Returned as null when empty, so no extra Allowed Host rows are rendered and no extra
        // hosts are requested.
        return hosts.Count > 0 ? hosts : null;
    }

    /// <summary>Raw DEW content via the single reference resolver (project lookup included).</summary>
    private string? ReadDewContent() => dewService.ResolveConfig(userPath: null)?.Content;

    private SpcsCloudDirectSetup? ReadCloudDirectSetup()
    {
        // Without DEW content there is no Cloud Direct setup, which also means there is no refusal
        // to stop setup.
        var content = ReadDewContent();
        if (content is null)
        {
            return null;
        }
        // Given the file system abstraction, which the reader receives along with the content.
        return DewConfigReader.ReadSpcsCloudDirectSetup(content, fileSystem);
    }
}
