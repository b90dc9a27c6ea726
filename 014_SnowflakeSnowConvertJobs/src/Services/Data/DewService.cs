using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Constants = Snowflake.SnowConvertDesktop.Common.Constants;
using static Snowflake.SnowConvert.Jobs.Services.Doctor.Models.DoctorCheck;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public partial class DewService : IDewService, IDisposable
{
    private readonly DataExchangeAgentEnvironmentManager _environmentManager;
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IProjectService _projectService;
    private readonly StartupOptions _startupOptions;
    private readonly ILogger<DewService> _logger;
    private readonly IFileSystem _fileSystem;

    private const string LabelDewEnvironment = "DEW environment";
    private const string LabelDewDoctor = "DEW doctor";
    private const string DewConfigCheckLabel = "Data Exchange Worker config";
    private const string ForegroundStopWarningTemplate = "Data exchange agent stop: {warning}";

    public const string DataExchangeAgentConfigFileName = "dew_configuration.toml";

    private readonly IProcessSignaler signaler;
    private readonly RecentActivityBuffer activityBuffer;
    private string? tempConfigPath;
    private ShellProcess? workerProcess;
    // PID file this service started the worker against, removed again when the worker is stopped
    private string? backgroundPidFilePath;

    private DewConfigContext? config;

    /// <summary>
    /// Grace period for the background worker's stop: 'scai data worker stop --local' waits this
    /// long for the agent's drain to finish after the stop request before forcing a kill. A field
    /// rather than a constant so tests can shorten it.
    /// </summary>
    internal TimeSpan BackgroundStopGracePeriod { get; set; }

    public DewService(
        DataExchangeAgentEnvironmentManager environmentManager,
        ITomlCredentialsManager credentialsManager,
        IProjectService projectService,
        StartupOptions startupOptions,
        ILogger<DewService> logger,
        IProcessSignaler? processSignaler = null,
        IFileSystem? fileSystem = null)
    {
        _environmentManager = environmentManager;
        _credentialsManager = credentialsManager;
        _projectService = projectService;
        _startupOptions = startupOptions;
        _logger = logger;
        _fileSystem = fileSystem ?? new FileSystem();
        signaler = processSignaler ?? new ProcessSignaler();
        // The activity buffer keeps the five most recent worker output lines.
        activityBuffer = new(5);
        // The background stop starts with the same grace period as the foreground stop.
        BackgroundStopGracePeriod = PythonProcessHelpers.ForegroundStopGracePeriod;
    }

    /// <summary>Recent non-blank output lines from the worker (for inline dashboard).</summary>
    public IReadOnlyList<string> RecentActivity => activityBuffer.Snapshot;

    /// <summary>Path of the prepared run config, or <c>null</c> if not yet prepared.</summary>
    public string? ActiveConfigPath => tempConfigPath;

    /// <summary>
    /// Resolves the config path for an explicit <c>-c</c> override or the default worker-owned location.
    /// </summary>
    private string ResolveConfigPath(string? userPath)
    {
        return ResolveExplicitConfigPath(userPath)
            ?? DewPaths.GetProjectConfigPath(ResolveConfigRoot());
    }

    /// <summary>
    /// Resolved worker config context. Populated by
    /// <see cref="ResolveConfig"/> (read-only).
    /// </summary>
    public DewConfigContext? Config => config;

    public DewConfigContext ResolveConfig(string? userPath)
    {
        var configPath = ResolveConfigPath(userPath);
        var read = DewConfigReader.TryReadFile(configPath, _logger);
        config = new DewConfigContext(
            Path: configPath,
            Content: read?.Content,
            Source: read?.Source,
            Affinity: read?.Content is { } content
                      ? DewConfigReader.TryParseAffinity(content)
                      : null);
        return config;
    }

    /// <summary>Resolves the path <c>generate-config</c> writes to.</summary>
    public string ResolveGenerateConfigPath(string? userPath) => ResolveConfigPath(userPath);

    /// <summary>
    /// Returns the full path of an explicit config override; a path that is neither a <c>.toml</c>
    /// file nor an existing file is treated as a directory holding the default config file name.
    /// </summary>
    private static string? ResolveExplicitConfigPath(string? userPath)
    {
        if (string.IsNullOrWhiteSpace(userPath)) return null;

        var fullPath = Path.GetFullPath(userPath);
        // A path ending in .toml is used as a file even if it does not exist yet. Any other
        // existing path, including an existing directory, is also returned as is.
        if (fullPath.EndsWith(".toml", StringComparison.OrdinalIgnoreCase) || File.Exists(fullPath))
        {
            return fullPath;
        }

        // For example, "./cfg" that does not exist resolves to "<full
        // path>/cfg/dew_configuration.toml".
        return Path.Combine(fullPath, DataExchangeAgentConfigFileName);
    }

    /// <summary>Project root when one is found, otherwise the current working directory.</summary>
    private string ResolveConfigRoot()
    {
        // With no project root and no readable working directory, resolution throws instead of
        // guessing a location.
        return _projectService.FindProjectRoot(null)
            ?? ProcessWorkingDirectory.TryGet().Data
            ?? throw new InvalidOperationException(
                "Cannot resolve the Data Exchange Worker config path: the current working directory is unavailable.");
    }

    /// <summary>True when the generated config still contains unfilled <c>&lt;PLACEHOLDER&gt;</c> values.</summary>
    public bool HasPlaceholders(string content) => PlaceholderPattern.IsMatch(content);

    /// <summary>Returns a failed <see cref="Result"/> if the config still has unfilled <c>&lt;PLACEHOLDER&gt;</c> values.</summary>
    public Result ValidateNoPlaceholders(string configPath)
    {
        var content = File.ReadAllText(configPath);
        return CheckPlaceholders(content);
    }

    private Result CheckPlaceholders(string content)
    {
        var matches = PlaceholderPattern.Matches(content);
        if (matches.Count == 0) return Result.Success();

        // Duplicate placeholders are reported once, in the order they first appear.
        var placeholders = string.Join(", ", matches.Select(m => m.Value).Distinct());
        return Result.Failure("DMG0013", ("placeholders", placeholders));
    }

    /// <summary>
    /// Writes the worker TOML template to disk.
    ///
    /// When <paramref name="sourceDbType"/> is provided, the source connection name is
    /// resolved and written into the [connections.source.&lt;ENGINE&gt;] block.
    /// When omitted, the original placeholder template is produced.
    ///
    /// <para>
    /// <paramref name="sourceDialect"/> is used to resolve the extraction strategy. The source
    /// connection name comes from <paramref name="projectSourceConnectionName"/> when given, else
    /// the default user connection.
    /// </para>
    /// </summary>
    public async Task<Result<DewGenerateConfigResult>> GenerateConfigTemplateAsync(
        string path,
        string snowflakeConnectionId,
        DbType? sourceDbType = null,
        string? projectSourceConnectionName = null,
        string? affinity = null,
        string? localResultsDirectory = null,
        bool useOdbc = false,
        CancellationToken cancellationToken = default,
        string? extractionStrategy = null,
        string? objectStore = null,
        SourceDialect? sourceDialect = null
    )
    {
        // Unsupported is rejected before strategy resolution and before any file system access.
        if (sourceDbType is DbType.Snowflake)
        {
            return Result<DewGenerateConfigResult>.Failure("CDV0019");
        }

        // Unset is mapped to null, so the catalog sees "no dialect" and can return its guidance
        // message instead of resolving against an Unset value.
        var effectiveSourceDialect = sourceDialect is { } dialectValue
            && dialectValue != SourceDialect.Unknown ? dialectValue : (SourceDialect?)null;
        var extraction = ExtractionStrategyCatalog.Resolve(
            effectiveSourceDialect,
            extractionStrategy,
            objectStore,
            "Run scai data worker generate-config inside a project that has a source dialect.");
        if (!extraction.Ok)
        {
            return Result<DewGenerateConfigResult>.Failure(extraction.Error!);
        }

        var configPath = ResolveGenerateConfigPath(path);
        // An existing file is never overwritten; the caller gets DMG0014 with the path instead.
        // This check runs before the directory is created, so a refused call leaves nothing new on
        // disk.
        if (File.Exists(configPath))
        {
            return Result<DewGenerateConfigResult>.Failure("DMG0014", ("path", configPath));
        }

        var dir = Path.GetDirectoryName(configPath);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);

        string? sourceEngine = null;
        string? sourceConnectionName = null;
        if (sourceDbType != null)
        {
            sourceEngine = DewConfigBuilder.ToDewEngineName(sourceDbType.Value);
            // An empty project connection name falls back to the default saved connection for the
            // engine; the name alone is written, not the credentials.
            sourceConnectionName = !string.IsNullOrEmpty(projectSourceConnectionName)
                ? projectSourceConnectionName
                : await _credentialsManager.GetDefaultConnectionName(sourceDbType.Value);
        }

        var toml = DewConfigBuilder.BuildConfig(
            snowflakeConnectionId: snowflakeConnectionId,
            sourceEngine: sourceEngine,
            sourceInfo: null,
            affinity: affinity,
            migrationDatabase: Constants.SnowConvertMetadata.DatabaseName,
            localResultsDirectory: localResultsDirectory,
            sourceConnectionName: sourceConnectionName,
            useOdbc: useOdbc,
            extractionStrategyLines: ExtractionStrategyCatalog.WorkerSourceLines(extraction.Data),
            extractionOptionsSection: ExtractionStrategyCatalog.WorkerTargetSection(extraction.Data));

        await File.WriteAllTextAsync(configPath, toml, cancellationToken);
        _logger.LogInformation("Configuration template written to {ConfigPath}", configPath);
        // HasPlaceholders is evaluated on the generated text, so the result reports whether the
        // user still has values to fill in.
        return Result<DewGenerateConfigResult>.Success(
            new DewGenerateConfigResult(configPath, HasPlaceholders(toml)));
    }

    /// <summary>
    /// Generates the scai-owned worker config for a source dialect in one step: resolves the
    /// source's credentials, seeds them as the dialect's
    /// <c>[connections.source.&lt;DEW_KEY&gt;]</c> block, and writes the temporary run config that
    /// <see cref="RunForegroundAsync"/>/start read.
    /// </summary>
    public async Task<Result> GenerateWorkerConfigAsync(
        SourceDialect sourceDialect,
        string snowflakeConnectionId,
        string affinity,
        string? projectSourceConnectionName = null,
        WorkerExportDataSettings? exportData = null)
    {
        if (sourceDialect == SourceDialect.Snowflake)
        {
            return Result.Failure("CDV0019");
        }

        var dbType = sourceDialect.ToDbType();
        if (dbType is null)
        {
            return Result.Failure(
                "DMG0017",
                ("dialect", sourceDialect.ToString()),
                ("supportedDialects", SourceDialectExtensions.GetStartWorkerSupportedDialects()));
        }

        // The worker needs its [connections.source.<DEW_KEY>] block. Once the config already holds
        // one — generated by an earlier run — reuse it instead of re-requiring source credentials.
        var existingConfigPath = ResolveConfigPath(null);
        if (File.Exists(existingConfigPath))
        {
            var existingToml = await File.ReadAllTextAsync(existingConfigPath);
            // Reuse requires both that no placeholders remain and that some [connections.source.
            // header is present. A file that fails either test falls through to a full
            // regeneration with freshly resolved credentials.
            if (!HasPlaceholders(existingToml)
                && existingToml.Contains("[connections.source.", StringComparison.OrdinalIgnoreCase))
            {
                // The export settings are passed through so a reused config receives the same
                // BigQuery export alignment as a freshly generated one.
                var reused = await WriteHydratedRunConfigAsync(existingToml, affinity, exportData);
                if (!reused.Ok)
                {
                    return Result.Failure(reused.Error!);
                }
                _logger.LogInformation(
                    "Using existing DEW config {Existing} (prepared at {Temp}) instead of regenerating",
                    existingConfigPath,
                    tempConfigPath);
                return Result.Success();
            }
        }

        var credentialsResult = await ResolveSourceCredentialsAsync(dbType.Value, projectSourceConnectionName);
        if (!credentialsResult.Ok)
        {
            return Result.Failure(credentialsResult.Error!);
        }
        var buildResult = TryBuildSourceSection(dbType.Value, credentialsResult.Data!);
        if (!buildResult.Ok)
        {
            return Result.Failure(buildResult.Error!);
        }
        var source = buildResult.Data!;

        var toml = DewConfigBuilder.ApplyBigQueryExportData(
            DewConfigBuilder.AlignMigrationSchema(DewConfigBuilder.BuildConfig(
                snowflakeConnectionId: snowflakeConnectionId,
                sourceEngine: source.Engine,
                sourceInfo: source.Info,
                affinity: affinity,
                migrationDatabase: Constants.SnowConvertMetadata.DatabaseName,
                localResultsDirectory: null,
                sourceConnectionName: null), Constants.SnowConvertMetadata.MigrationSchema), exportData);

        // Clearing the previous prepared config before creating a new path keeps at most one
        // temporary credentials directory alive per instance.
        CleanupConfig();
        tempConfigPath = CreateTempConfigPath();
        // The generated TOML holds the inline source credentials, which is why it goes through the
        // owner-only writer rather than File.WriteAllText.
        WriteRestrictedFile(tempConfigPath, toml);
        _logger.LogInformation("Generated temporary DEW config at {ConfigPath}", tempConfigPath);
        return Result.Success();
    }

    /// <summary>
    /// Prepares a DEW run config from an on-disk worker config. Configs that still hold unfilled
    /// placeholders are rejected.
    /// </summary>
    public async Task<Result<string>> HydrateConfigForRunAsync(DewConfigContext config, string? affinity = null)
    {
        var content = config.Content;
        if (content is null)
        {
            return Result<string>.Failure("DMG0039", ("path", config.Path));
        }

        var placeholderResult = CheckPlaceholders(content);
        if (!placeholderResult.Ok)
        {
            return Result<string>.Failure(placeholderResult.Error!);
        }

        return await WriteHydratedRunConfigAsync(content, affinity);
    }

    /// <summary>
    /// Writes a prepared run config. When the source block references a connection by name, the
    /// block is seeded inline from the resolved credentials; otherwise the original content is used.
    /// Affinity, metadata database, migration schema and export settings are then aligned.
    /// </summary>
    private async Task<Result<string>> WriteHydratedRunConfigAsync(
        string content,
        string? affinity,
        WorkerExportDataSettings? exportData = null)
    {
        var toml = content;
        // A source block with a connection_name is resolved from the saved credentials and
        // replaced by an inline block; an inline or missing source block is kept as written.
        var sourceRef = DewConfigReader.TryParseSource(content);
        // This is captured before the block is replaced, because the log line at the end reports
        // whether the source was resolved by name or kept inline.
        bool namedMode = sourceRef is { ConnectionName: not null };

        if (sourceRef is { ConnectionName: { } connectionName })
        {
            var dbType = DewConfigBuilder.FromDewEngineName(sourceRef.Value.Engine);
            if (dbType == null)
            {
                _logger.LogError("DEW config references an unrecognized source engine '{Engine}'", sourceRef.Value.Engine);
                return Result<string>.Failure("DMG0006");
            }

            var credentialsResult = await ResolveSourceCredentialsAsync(dbType.Value, connectionName);
            if (!credentialsResult.Ok)
            {
                return Result<string>.Failure(credentialsResult.Error!);
            }
            var buildResult = TryBuildSourceSection(dbType.Value, credentialsResult.Data!);
            if (!buildResult.Ok)
            {
                return Result<string>.Failure(buildResult.Error!);
            }
            var source = buildResult.Data!;

            // Preserve the user's prefer_native_driver flag and any preserved extraction keys
            // across the body regeneration, so switching strategies does not require re-typing
            // configuration the user already wrote.
            var preferNative = DewConfigReader.TryParseSourcePreferNativeDriver(content);
            // A missing flag (null) counts the same as true here; only an explicit
            // prefer_native_driver = false is carried into the regenerated body.
            var body = DewConfigBuilder.ApplyPreferNativeDriver(source.Info.ToTomlBody(), preferNative == false);
            body = DewConfigBuilder.AppendPreservedExtractionKeys(body, DewConfigReader.TryReadPreservedExtractionKeys(content));
            // The replacement happens before the affinity, metadata database, migration schema and
            // export settings are aligned below, so those alignments apply to the regenerated
            // block as well.
            toml = DewConfigBuilder.ReplaceSourceSection(toml, source.Engine, body);
        }

        if (affinity != null) toml = InjectAffinityIntoToml(toml, affinity);
        // These alignment steps run on every prepared config, named or inline, so the run always
        // targets the SnowConvert metadata database and migration schema, whatever the on-disk
        // file says.
        toml = DewConfigBuilder.AlignMetadataDatabase(toml, Constants.SnowConvertMetadata.DatabaseName);
        toml = DewConfigBuilder.AlignMigrationSchema(toml, Constants.SnowConvertMetadata.MigrationSchema);
        toml = DewConfigBuilder.ApplyBigQueryExportData(toml, exportData);

        // The previous temporary directory is deleted first. A service instance therefore holds at
        // most one prepared config, and any earlier ActiveConfigPath stops existing.
        CleanupConfig();
        tempConfigPath = CreateTempConfigPath();
        WriteRestrictedFile(tempConfigPath, toml);
        _logger.LogInformation("Prepared DEW run config at {Temp} (source {Mode})", tempConfigPath, namedMode ? "resolved by name" : "inline");
        return Result<string>.Success(tempConfigPath);
    }

    /// <summary>
    /// Writes the prepared config owner-only. On Windows the file is written plainly; on Unix the
    /// file is created with <c>0600</c> so it holds the source credentials unreadable by other users.
    /// </summary>
    private static void WriteRestrictedFile(string path, string content)
    {
        // Windows takes a plain write because UnixCreateMode cannot be set there.
        if (OperatingSystem.IsWindows())
        {
            File.WriteAllText(path, content);
            return;
        }
        // On Unix, UnixCreateMode applies only when the file is created. An existing file at the
        // path would keep its current permissions, but each path comes from a fresh random
        // directory.
        var options = new FileStreamOptions
        {
            Mode = FileMode.Create,
            Access = FileAccess.Write,
            UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite
        };
        using var stream = new FileStream(path, options);
        using var writer = new StreamWriter(stream);
        writer.Write(content);
    }

    /// <summary>
    /// Routes the worker runtime through the shared <c>PythonEnvironmentMixin</c>
    /// pattern. On success the caller can spawn
    /// <c>.venv/bin/python -m data_exchange_agent -c &lt;config&gt; --no-server</c>
    /// via <see cref="StartAsync"/> or <see cref="RunForegroundAsync"/> and find
    /// every dependency already installed and up-to-date.
    /// Use this helper from any local DEW start or doctor command. Callers should handle failure
    /// as a controlled command failure instead of probing for packages on first launch.
    /// </summary>
    public async Task<Result> EnsureEnvironmentAsync(
        bool skipPipUpgrade,
        string? configPath = null,
        CancellationToken cancellationToken = default,
        Action<string>? onPipOutput = null,
        bool force = false)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var requiredExtras = configPath is null
            ? null
            : DewPipInstallExtraGroups.FromWorkerConfigPath(configPath);
        try
        {
            await SetupPythonEnvironmentAsync(skipPipUpgrade, requiredExtras, onPipOutput, force);
            return Result.Success();
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (VenvInUseException busy)
        {
            _logger.LogWarning(busy, "DEW Python environment is in use; not changing it");
            return Result.Failure("DMG0076", busy.ErrorContext);
        }
        catch (ProvisionedVenvCannotServeException incompatible)
        {
            _logger.LogWarning(
                incompatible,
                "DEW Python environment was provisioned outside scai and cannot serve this request");
            return Result.Failure("DMG0077", incompatible.ErrorContext);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Failed to set up DEW Python environment");
            return Result.Failure("DMG0011", ("message", exception.Message));
        }
    }

    /// <summary>
    /// Resolves the user's saved source-connection credentials. If the user picked an explicit
    /// project-level connection name, look it up first; otherwise fall back to the default user
    /// connection for the given DB type.
    /// </summary>
    private async Task<Result<DbCredentials>> ResolveSourceCredentialsAsync(
        DbType dbType,
        string? projectSourceConnectionName)
    {
        DbCredentials? credentials = null;
        if (!string.IsNullOrEmpty(projectSourceConnectionName))
        {
            credentials = await _credentialsManager.LoadCredentialsAsync(
                new QualifiedCredentialsId(dbType, projectSourceConnectionName));
        }
        // A named connection that fails to load falls back to the default connection for the
        // engine, not to an error.
        credentials ??= await _credentialsManager.GetDefaultCredentials(dbType);

        if (credentials == null)
        {
            return Result<DbCredentials>.Failure("DMG0015", ("dbType", dbType.ToString()));
        }

        return Result<DbCredentials>.Success(credentials);
    }

    /// <summary>
    /// Converts the source engine and extracted connection fields into the
    /// <c>[connections.source.&lt;ENGINE&gt;]</c> block. Returns the engine name plus the built
    /// block.
    /// </summary>
    private static Result<DewSourceSection> TryBuildSourceSection(DbType dbType, DbCredentials credentials)
    {
        string engine;
        try
        {
            // ToDewEngineName signals an unsupported type by throwing, which is turned into
            // DMG0017 here.
            engine = DewConfigBuilder.ToDewEngineName(dbType);
        }
        catch (ArgumentOutOfRangeException)
        {
            return Result<DewSourceSection>.Failure("DMG0017",
                ("dialect", dbType.ToString()),
                ("supportedDialects", SourceDialectExtensions.GetStartWorkerSupportedDialects()));
        }

        var infoResult = DewConfigBuilder.ExtractSourceConnectionInfo(credentials);
        if (!infoResult.Ok)
        {
            return Result<DewSourceSection>.Failure(infoResult.Error!);
        }

        return Result<DewSourceSection>.Success(new DewSourceSection(engine, infoResult.Data!));
    }

    /// <summary>
    /// Extracts the worker source connection as direct fields — the positional input the
    /// process-migration runner seeds its <c>[connections.source.&lt;engine&gt;]</c> block from —
    /// reusing the same credential extraction the run config uses.
    /// </summary>
    public Result<WorkerSourceConnection> ExtractWorkerSourceConnection(
        DbCredentials credentials,
        DbType dbType,
        string? connectionName)
    {
        var infoResult = DewConfigBuilder.ExtractSourceConnectionInfo(credentials);
        if (!infoResult.Ok)
        {
            return Result<WorkerSourceConnection>.Failure(infoResult.Error!);
        }

        // The Snowflake check comes after extraction, so a Snowflake entry whose extraction fails
        // reports the extraction error rather than DMG0038.
        if (dbType == DbType.Snowflake)
        {
            return Result<WorkerSourceConnection>.Failure("DMG0038", ("dialect", dbType.ToString()));
        }

        // The order matters: the windows_auth case with a principal must precede the bare
        // windows_auth case, which catches every remaining windows_auth entry as DMG0036.
        return infoResult.Data! switch
        {
            // Standard family (tsql/oracle/redshift/teradata): host/port/database/username/password
            // plus the TLS flags these carry.
            DewConfigBuilder.StandardSourceConnectionInfo info =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(
                    dbType, info.Host, info.Port, info.Database, info.Username, info.Password,
                    info.Encrypt, info.TrustServerCertificate,
                    authentication: info.Authentication)),
            // Azure Synapse SQL-auth: the worker's active azure_synapse pool is username/password.
            DewConfigBuilder.AzureSynapseSourceConnectionInfo info =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(
                    dbType, info.Host, info.Port, info.Database, info.Username, info.Password,
                    info.Encrypt, info.TrustServerCertificate,
                    poolType: info.PoolType, authMode: "sql_auth")),
            // Azure Synapse Service Principal: client_id/client_secret ride as the credential fields.
            DewConfigBuilder.AzureSynapseServicePrincipalSourceConnectionInfo info =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(
                    dbType, info.Host, info.Port, info.Database, info.ClientId, info.ClientSecret,
                    info.Encrypt, info.TrustServerCertificate,
                    poolType: info.PoolType, authMode: "azure_ad")),
            // Oracle and PostgreSQL: no TLS flags, carried by the pool's defaults.
            DewConfigBuilder.OracleSourceConnectionInfo info =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(dbType, info.Host, info.Port, info.ServiceName, info.Username, info.Password)),
            DewConfigBuilder.PostgresqlSourceConnectionInfo info =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(dbType, info.Host, info.Port, info.Database, info.Username, info.Password)),
            // SQL Server windows_auth: the TOML carries the Kerberos principal rather than
            // username/password, so an entry without a principal is rejected as DMG0036.
            DewConfigBuilder.WindowsAuthSourceConnectionInfo info when !string.IsNullOrWhiteSpace(info.KerberosPrincipal) =>
                Result<WorkerSourceConnection>.Success(ToWorkerSource(
                    dbType, info.Host, info.Port, info.Database,
                    string.Empty, string.Empty,
                    info.Encrypt, info.TrustServerCertificate,
                    authMode: "windows_auth",
                    kerberosPrincipal: info.KerberosPrincipal)),
            DewConfigBuilder.WindowsAuthSourceConnectionInfo =>
                Result<WorkerSourceConnection>.Failure("DMG0036", ("connectionName", connectionName)),
            // BigQuery: a service-account key file, validated before it is read.
            DewConfigBuilder.BigQuerySourceConnectionInfo bigQuery =>
                BigQueryWorkerSource(dbType, bigQuery, connectionName),
            DewConfigBuilder.OracleNetServiceSourceConnectionInfo
                or DewConfigBuilder.RedshiftIamSourceConnectionInfo
                or DewConfigBuilder.SqlServerServicePrincipalSourceConnectionInfo =>
                Result<WorkerSourceConnection>.Failure("DMG0036", ("connectionName", connectionName)),
            // Any other connection shape has no inline body to seed.
            _ => Result<WorkerSourceConnection>.Failure("DMG0038", ("dialect", dbType.ToString()))
        };
    }

    private Result<WorkerSourceConnection> BigQueryWorkerSource(
        DbType dbType,
        DewConfigBuilder.BigQuerySourceConnectionInfo bigQuery,
        string? connectionName)
    {
        if (string.IsNullOrWhiteSpace(bigQuery.CredentialsFile))
        {
            return Result<WorkerSourceConnection>.Failure("DMG0036", ("connectionName", connectionName));
        }

        byte[] fileBytes;
        try
        {
            // The cap applies before the read, so a mispointed large file is never loaded.
            if (_fileSystem.FileInfo.New(bigQuery.CredentialsFile).Length > 65536)
            {
                return Result<WorkerSourceConnection>.Failure(
                    "DMG0035",
                    ("connectionName", connectionName),
                    ("reason", "the service-account key file is larger than a service-account key"));
            }
            fileBytes = _fileSystem.File.ReadAllBytes(bigQuery.CredentialsFile);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<WorkerSourceConnection>.Failure(
                "DMG0035",
                ("connectionName", connectionName),
                ("reason", $"the service-account key file could not be read: {exception.Message}"));
        }

        if (!GoogleServiceAccountKey.Matches(fileBytes))
        {
            return Result<WorkerSourceConnection>.Failure(
                "DMG0035",
                ("connectionName", connectionName),
                ("reason", "the file is not a service-account key (its JSON type must be service_account)"));
        }

        // The host, port and engine are fixed for BigQuery; only the dataset, project and location
        // come from the saved connection.
        return Result<WorkerSourceConnection>.Success(new WorkerSourceConnection(
            DbType: dbType,
            EngineName: "bigquery",
            Host: "bigquery.googleapis.com",
            Port: 443,
            Database: bigQuery.Dataset,
            Username: bigQuery.ProjectId,
            Password: Convert.ToBase64String(fileBytes),
            Encrypt: false,
            TrustServerCertificate: false,
            // The project is also the worker's queries project.
            ProjectId: bigQuery.ProjectId,
            Location: bigQuery.Location));
    }

    private static WorkerSourceConnection ToWorkerSource(
        DbType dbType,
        string host,
        string port,
        string database,
        string username,
        string password,
        bool? encrypt = null,
        bool? trustServerCertificate = null,
        string? authentication = null,
        string? poolType = null,
        string? authMode = null,
        string? kerberosPrincipal = null)
    {
        // A port that is empty or not numeric falls back to the engine default instead of failing.
        // Any DbType not listed in DefaultPortFor gets the last default.
        var parsedPort = int.TryParse(port, out var p) ? p : DefaultPortFor(dbType);
        return new WorkerSourceConnection(
            dbType,
            DewConfigBuilder.ToDewEngineName(dbType),
            host,
            parsedPort,
            database,
            username,
            password,
            Encrypt: encrypt ?? false,
            TrustServerCertificate: trustServerCertificate ?? false,
            Authentication: authentication,
            PoolType: poolType,
            AuthMode: authMode,
            KerberosPrincipal: kerberosPrincipal);
    }

    /// <summary>
    /// Each port is parsed with the invariant culture, so the value does not depend on the
    /// machine's locale.
    /// </summary>
    private static int DefaultPortFor(DbType dbType) => dbType switch
    {
        DbType.Teradata => int.Parse("1025", System.Globalization.CultureInfo.InvariantCulture),
        DbType.Redshift => int.Parse("5439", System.Globalization.CultureInfo.InvariantCulture),
        DbType.Oracle => int.Parse("1521", System.Globalization.CultureInfo.InvariantCulture),
        DbType.Postgresql => int.Parse("5432", System.Globalization.CultureInfo.InvariantCulture),
        _ => int.Parse("1433", System.Globalization.CultureInfo.InvariantCulture)
    };

    public Result Start() => StartAsync().GetAwaiter().GetResult();

    private async Task<Result> StartAsync()
    {
        var configPath = tempConfigPath;
        if (configPath == null)
        {
            return Result.Failure("DMG0011", ("message", "No data exchange agent configuration was prepared before starting the worker."));
        }

        var sessionOverrides = await ResolveWorkerSessionOverridesAsync(configPath);
        var launch = BuildWorkerLaunch(configPath, sessionOverrides: sessionOverrides);
        var process = launch.ToShellProcess();
        // A PID path that cannot be resolved is passed as null, and the worker still starts
        // without a PID file.
        var started = StartBackground(process, TryGetBackgroundPidFilePath());
        if (started.Ok)
        {
            // The environment is held only after a successful start, so a failed launch does not
            // keep the Python environment pinned.
            _environmentManager.HoldVenvFor(process.Id);
        }

        return started;
    }

    /// <summary>
    /// Runs the worker as a background child of this process.
    /// Split out so tests can drive the lifecycle against a <see cref="ShellProcess"/> that launches
    /// a probe executable instead of the real DEW worker.
    /// </summary>
    internal Result StartBackground(ShellProcess process, string? pidFilePath)
    {
        // The process is stored before Start is attempted. A process that fails to start is
        // therefore still visible to StopAsync and Dispose.
        workerProcess = process;

        _logger.LogDebug("Starting data exchange worker: {command}", workerProcess.GetProcessStartInfoAsString());

        if (!workerProcess.Start())
        {
            return Result.Failure("DMG0011", ("message", "Data exchange agent process did not start."));
        }

        // The PID file is claimed after Start, because the process id is only available once the
        // process is running.
        backgroundPidFilePath = ClaimBackgroundPidFile(pidFilePath, workerProcess);

        // Output handlers are attached after Start; lines emitted before attachment depend on
        // ShellProcess buffering.
        workerProcess.HandleStandardOutput((_, args) =>
        {
            if (args.Data != null)
            {
                _logger.LogDebug("[data-exchange-agent] {message}", args.Data);
                // Only stdout feeds the recent-activity buffer, which holds the last five lines;
                // stderr is logged but never shown there.
                activityBuffer.Add(args.Data);
            }
        });

        workerProcess.HandleStandardError((_, args) =>
        {
            if (args.Data != null)
            {
                _logger.LogWarning("[data-exchange-agent | stderr] {message}", args.Data);
            }
        });

        return Result.Success();
    }

    /// <summary>
    /// Path of the PID file the worker publishes for <c>scai data worker stop --local</c>, derived
    /// from the config this service is about to start against. Resolution never fails the job: the
    /// file stays best-effort.
    /// </summary>
    private string? TryGetBackgroundPidFilePath()
    {
        try
        {
            return DewPaths.GetWorkerPidFilePath(ResolveConfigPath(null));
        }
        catch (Exception exception) when (exception is InvalidOperationException
                                               or ArgumentException
                                               or IOException)
        {
            _logger.LogWarning(
                exception,
                "Could not resolve the local worker PID file path; 'scai data worker stop --local' will not find this worker.");
            return null;
        }
    }

    /// <summary>
    /// Writes the worker's PID file and returns the path to remove on stop, or <c>null</c> when no
    /// file could be claimed. A file still held by a live worker is left to that worker; a file
    /// whose recorded process is no longer alive is overwritten.
    /// </summary>
    private string? ClaimBackgroundPidFile(string? pidFilePath, ShellProcess process)
    {
        if (string.IsNullOrWhiteSpace(pidFilePath))
        {
            return null;
        }

        // The PID file is reclaimed only when its recorded process is no longer alive. If it is
        // alive, this service leaves the file alone and will not delete it on stop.
        if (LocalPidFileStop.TryReadPid(pidFilePath, _logger, out var holderPid)
            && signaler.IsAlive(holderPid))
        {
            _logger.LogWarning(
                "Another local worker (pid {Pid}) already holds {Path}; " +
                "'scai data worker stop --local' stops that worker, not the one this command started.",
                holderPid, pidFilePath);
            return null;
        }

        // A path is returned only when the write succeeded, so StopAsync and Dispose delete only a
        // file this instance actually wrote.
        return WriteAgentPidFile(pidFilePath, process) ? pidFilePath : null;
    }

    /// <summary>
    /// Runs worker inline and swallows stdout/stderr through the provided callbacks instead of
    /// writing to the parent console.
    /// When <paramref name="pidFilePath"/> is provided, the worker process id
    /// is recorded so <c>scai data worker stop --local</c> can gracefully stop it.
    /// </summary>
    public async Task<Result> RunForegroundAsync(
        string configPath,
        Action<string>? onStdout = null,
        Action<string>? onStderr = null,
        Action? onStarted = null,
        string? localResultsDirectory = null,
        string? pidFilePath = null,
        Action? onReady = null,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var sessionOverrides = await ResolveWorkerSessionOverridesAsync(configPath);
        var spec = BuildWorkerLaunch(configPath, localResultsDirectory, sessionOverrides);
        var process = spec.ToShellProcess(shareConsole: true);

        _logger.LogDebug("Executing command: {command}", process.GetProcessStartInfoAsString());

        if (!process.Start())
        {
            return Result.Failure("DMG0011", ("message", "Data exchange agent process did not start."));
        }

        // Unlike the background path, the foreground path writes the PID file without checking for
        // a live holder, so it overwrites whatever PID is already recorded there.
        WriteAgentPidFile(pidFilePath, process);

        // The long-running worker retains the Python environment for the whole data job.
        _environmentManager.HoldVenvFor(process.Id);

        onStarted?.Invoke();

        // Readiness is observed on both stdout and stderr, because the worker may announce
        // readiness on either stream.
        var readiness = new ForegroundReadiness(new WorkerReadinessDetector(), onReady);
        process.HandleStandardOutput((_, args) =>
        {
            if (args.Data != null)
            {
                onStdout?.Invoke(args.Data);
                readiness.Observe(args.Data);
            }
        });

        process.HandleStandardError((_, args) =>
        {
            if (args.Data != null)
            {
                _logger.LogWarning("[data-exchange-agent | stderr] {message}", args.Data);
                onStderr?.Invoke(args.Data);
                readiness.Observe(args.Data);
            }
        });

        int exitCode;
        try
        {
            exitCode = await process.WaitForExitAsync(
                cancellationToken,
                PythonProcessHelpers.ForegroundStopGracePeriod,
                warning => _logger.LogWarning(ForegroundStopWarningTemplate, warning),
                requestStop: () => RequestForegroundAgentStop(pidFilePath, process));
        }
        finally
        {
            // The worker publishes its PID in the shared file scai data worker stop reads;
            // remove it once the worker has exited.
            DewPaths.TryDeleteWorkerPidFile(pidFilePath);
        }

        // Cancellation is checked first, so a stopped run counts as success even with a non-zero
        // exit code or before it ever became ready.
        if (cancellationToken.IsCancellationRequested)
        {
            _logger.LogInformation("Data exchange agent stopped on request (exit code {exitCode})", exitCode);
            return Result.Success();
        }

        // Exiting before readiness is reported as a failure even when the exit code is 0.
        if (!readiness.IsReady)
        {
            _logger.LogError("Data exchange agent exited with code {exitCode} before it was ready", exitCode);
            return Result.Failure("DMG0011", ("message", $"Data exchange agent exited with code {exitCode} before it was ready"));
        }

        if (exitCode != 0)
        {
            _logger.LogError("Data exchange agent exited with code {exitCode}", exitCode);
            return Result.Failure("DMG0011", ("message", $"Data exchange agent exited with code {exitCode}"));
        }

        return Result.Success();
    }

    /// <summary>
    /// Starts the data exchange agent fully detached from the orchestrator, returning its PID
    /// without waiting for it to finish. It runs until <c>scai data worker stop</c> or the user
    /// terminates it.
    /// </summary>
    public async Task<Result<DetachedLocalProcess>> StartDetachedAsync(
        string configPath,
        string pidFilePath,
        TimeSpan readyTimeout,
        string? localResultsDirectory = null,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // A live PID holder refuses the start with DMG0068 and the stop command to use. A dead
        // holder's file is left for the runner to replace.
        if (LocalPidFileStop.TryReadPid(pidFilePath, _logger, out var existingPid)
            && signaler.IsAlive(existingPid))
        {
            return Result<DetachedLocalProcess>.Failure(
                "DMG0068",
                ("process", "worker"),
                ("pid", existingPid),
                ("stopCommand", "scai data worker stop --local"));
        }

        var sessionOverrides = await ResolveWorkerSessionOverridesAsync(configPath);
        var spec = BuildWorkerLaunch(configPath, localResultsDirectory, sessionOverrides);
        // The environment is prepared for detachment before the launch is handed to the runner.
        DetachedLocalProcessRunner.PrepareDetachedEnvironment(spec.Environment);

        var parentDirectory = ProjectPathUtils.EnsureDataLogsDirectory(_startupOptions);
        var logPath = DetachedLocalProcessRunner.CreateLogPath(parentDirectory, "worker");

        var result = await DetachedLocalProcessRunner.StartAsync(
            spec,
            logPath,
            new WorkerReadinessDetector(),
            pidFilePath,
            readyTimeout,
            "worker",
            _logger,
            cancellationToken);

        // The worker retains the environment for the user's whole data job.
        if (result is { Ok: true, Data: { } started })
        {
            _environmentManager.HoldVenvFor(started.Pid);
        }

        return result;
    }

    /// <summary>
    /// Records the agent's PID for <c>scai data worker stop --local</c>. A PID that could not be
    /// written is a warning, not a failure: the worker is already running.
    /// </summary>
    private bool WriteAgentPidFile(string? pidFilePath, ShellProcess process)
    {
        if (string.IsNullOrWhiteSpace(pidFilePath))
        {
            return false;
        }

        int pid;
        try
        {
            // Process.Id throws InvalidOperationException when the process has no id, for example
            // after it has exited. That case is treated as "no file written".
            pid = process.Id;
        }
        catch (InvalidOperationException)
        {
            return false;
        }

        // A failed write is only a warning, because the worker is already running.
        if (!DewPaths.TryWriteWorkerPidFile(pidFilePath, pid))
        {
            _logger.LogWarning(
                "Could not write the local worker PID file at {Path}; 'scai data worker stop --local' will not find this worker.",
                pidFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sends the same graceful-stop request the detached worker reads from its PID file.
    /// Returns <c>false</c> when no live process can be identified, leaving the generic console
    /// fallback responsible for interrupting the foreground worker.
    /// </summary>
    internal bool RequestAgentGracefulStop(string? pidFilePath)
    {
        if (!LocalPidFileStop.TryReadPid(pidFilePath, _logger, out var pid))
        {
            _logger.LogInformation("Interrupt received before the agent PID was available.");
            return false;
        }

        _logger.LogInformation("Interrupt received; sending graceful stop to data exchange agent (pid {Pid}).", pid);
        // Only an actual delivery counts as success. Any other outcome returns false so the caller
        // falls back to the process-level stop.
        return signaler.SendGracefulStop(pid) == ProcessSignalOutcome.Signaled;
    }

    /// <summary>
    /// Requests the worker's PID-file graceful stop once the foreground stop's grace period
    /// elapses on a still-running worker, falling back to the process' own graceful stop when
    /// that cannot be delivered. Nothing is sent on Windows.
    /// <paramref name="windows"/> exists for tests.
    /// </summary>
    internal void RequestForegroundAgentStop(string? pidFilePath, ShellProcess process, bool windows)
    {
        // On Windows nothing is sent and the method returns immediately.
        if (windows || RequestAgentGracefulStop(pidFilePath))
        {
            return;
        }

        process.RequestGracefulStop(warning => _logger.LogWarning(ForegroundStopWarningTemplate, warning));
    }

    /// <summary>Overload reading the current operating system; tests pin a branch explicitly.</summary>
    internal void RequestForegroundAgentStop(string? pidFilePath, ShellProcess process)
        => RequestForegroundAgentStop(pidFilePath, process, OperatingSystem.IsWindows());

    public void Stop() => StopAsync().GetAwaiter().GetResult();

    public async Task StopAsync()
    {
        var process = workerProcess;
        if (process is null) return;

        // The field is cleared before awaiting, so a second StopAsync or a Dispose during the stop
        // does not act on the same process again.
        workerProcess = null;

        _logger.LogInformation("Stopping data exchange agent...");
        try
        {
            // Ask the worker for a graceful drain while the shared grace period runs — the same
            // signal `scai data worker stop --local` sends from another process — and force the
            // kill only after that period.
            await process.StopAsync(
                BackgroundStopGracePeriod,
                warning => _logger.LogWarning(ForegroundStopWarningTemplate, warning),
                requestStop: () => RequestBackgroundAgentStop(process));
        }
        finally
        {
            // The background worker publishes its PID in the same shared file
            // scai data worker stop reads, so the file this service claimed is removed here.
            DewPaths.TryDeleteWorkerPidFile(backgroundPidFilePath);
            // The path is cleared in finally, so a later Dispose never deletes a PID file that
            // this instance has already released.
            backgroundPidFilePath = null;
        }
    }

    /// <summary>
    /// Asks the background worker to drain before scai's stop escalates to a hard kill — the
    /// same signal <c>scai data worker stop --local</c> sends from another process. A process
    /// whose id is no longer available is left alone; when the signal cannot be delivered the
    /// process' own graceful stop is requested.
    /// </summary>
    private void RequestBackgroundAgentStop(ShellProcess process)
    {
        int pid;
        try
        {
            // A process without a readable id is left to the hard kill that follows the grace
            // period.
            pid = process.Id;
        }
        catch (InvalidOperationException)
        {
            return;
        }

        if (signaler.SendGracefulStop(pid) == ProcessSignalOutcome.Signaled)
        {
            return;
        }

        process.RequestGracefulStop(warning => _logger.LogWarning(ForegroundStopWarningTemplate, warning));
    }

    /// <summary>
    /// Prepares the worker config for the doctor: a missing config, unfilled placeholders or an
    /// unresolvable source connection become warning checks; otherwise the path of the prepared
    /// run config is returned with no checks.
    /// </summary>
    public async Task<DewDoctorConfig> PrepareConfigForDoctorAsync(DewConfigContext config)
    {
        var content = config.Content;
        if (content is null)
        {
            // A missing config returns a null path, so the doctor then runs without -c.
            return new DewDoctorConfig(
                null,
                new[]
                {
                    Warning(
                        DewConfigCheckLabel,
                        $"No worker config at {config.Path}, so it was not validated. This is expected when the worker runs on SPCS or outside this machine.",
                        "To run the worker locally, run 'scai data worker generate-config' first.",
                        "DEW")
                });
        }

        if (HasPlaceholders(content))
        {
            return new DewDoctorConfig(
                null,
                new[]
                {
                    Warning(
                        DewConfigCheckLabel,
                        $"Worker config still has unfilled placeholders ({config.Path}).",
                        "Replace all <PLACEHOLDER> values in the worker config, then re-run.",
                        "DEW")
                });
        }

        // An affinity of null leaves any affinity in the file untouched. Note that this overwrites
        // the active prepared config, because the write cleans up the previous one first.
        var writeResult = await WriteHydratedRunConfigAsync(content, null);
        if (writeResult.Ok)
        {
            return new DewDoctorConfig(writeResult.Data, Array.Empty<DoctorCheck>());
        }

        return new DewDoctorConfig(
            null,
            new[]
            {
                Warning(
                    DewConfigCheckLabel,
                    $"Could not resolve the worker config's source connection: {writeResult.Error?.Message ?? "unknown error"}",
                    "Configure the source connection's credentials (or fix connection_name in the worker config), then re-run.",
                    "DEW") with { BlocksLocalProcess = true }
            });
    }

    /// <summary>
    /// Drives the doctor flow: ensures the Python environment, runs <c>data_exchange_agent doctor</c>,
    /// and parses the JSONL output. <paramref name="configPath"/> selects the resolved
    /// worker config so the Python doctor reaches the same source backend
    /// <c>generate-config</c> and <c>start</c> do.
    /// </summary>
    public async Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(
        string? configPath,
        CancellationToken cancellationToken,
        bool skipPipUpgrade = false)
    {
        // The environment is ensured through the same pipeline the worker start uses, so a
        // successful doctor run implies `scai data worker start` will not trip its own environment
        // setup. skipPipUpgrade bypasses the PyPI lookup.
        // No output callback: this runs before the orchestrator's render loop has started, so any
        // direct stdout/stderr write from here would interleave with the live dashboard/list
        // output. A failure becomes the warning below.
        var env = await EnsureEnvironmentAsync(skipPipUpgrade, configPath, cancellationToken);

        if (!env.Ok)
        {
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelDewEnvironment,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Could not set up DEW Python environment: {env.Error?.Message}",
                    Suggestion = PythonProcessHelpers.EnvironmentBuildFailedSuggestion("worker"),
                    Section = "DEW",
                    BlocksLocalProcess = true
                }
            };
        }

        var pythonExecutable = _environmentManager.GetPythonExecutablePath();
        // The Python executable's parent directory serves as both the working directory and the
        // environment's bin directory.
        var pythonEnvBinDir = Directory.GetParent(pythonExecutable);
        if (pythonEnvBinDir is null)
        {
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelDewDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Could not determine parent directory of Python executable: {pythonExecutable}",
                    Section = "DEW"
                }
            };
        }
        var environmentVariables = await BuildDoctorEnvironmentAsync(pythonEnvBinDir.FullName, configPath);

        // Capacity 5 fits the longest form: -m, the module name, doctor, -c and the path.
        var arguments = new List<string>(capacity: 5);
        if (!string.IsNullOrWhiteSpace(configPath))
        {
            arguments.Add("-m");
            arguments.Add("data_exchange_agent");
            arguments.Add("doctor");
            arguments.Add("-c");
            arguments.Add(configPath);
        }
        else
        {
            arguments.Add("-m");
            arguments.Add("data_exchange_agent");
            arguments.Add("doctor");
        }

        var process = new ShellProcess(
            executablePath: pythonExecutable,
            arguments: arguments,
            workingDirectory: pythonEnvBinDir.FullName,
            environmentVariables: environmentVariables);

        var output = new StringBuilder();
        var stderr = new StringBuilder();

        try
        {
            if (!process.Start())
            {
                return new[]
                {
                    new DoctorCheck
                    {
                        Label = LabelDewDoctor,
                        Status = DoctorCheckStatus.Warning,
                        Detail = "DEW doctor process did not start",
                        Section = "DEW"
                    }
                };
            }

            process.HandleStandardOutput((_, args) =>
            {
                if (args.Data != null)
                {
                    output.AppendLine(args.Data);
                }
            });

            process.HandleStandardError((_, args) =>
            {
                if (args.Data != null)
                {
                    stderr.AppendLine(args.Data);
                    _logger.LogDebug("[data-exchange-agent doctor | stderr] {message}", args.Data);
                }
            });

            await process.WaitForExitAsync(
                cancellationToken,
                PythonProcessHelpers.ForegroundStopGracePeriod,
                warning => _logger.LogWarning(ForegroundStopWarningTemplate, warning));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogWarning(ex, "DEW doctor process failed");
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelDewDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"DEW doctor failed: {ex.Message}",
                    Section = "DEW"
                }
            };
        }

        cancellationToken.ThrowIfCancellationRequested();

        if (process.ExitCode != 0)
        {
            var stderrText = stderr.ToString();
            // An "invalid choice" message on stderr marks a worker release without the doctor
            // subcommand. It is reported as skipped rather than as a warning.
            if (stderrText.Contains("invalid choice", StringComparison.OrdinalIgnoreCase))
            {
                return new[]
                {
                    new DoctorCheck
                    {
                        Label = LabelDewDoctor,
                        Status = DoctorCheckStatus.Skipped,
                        Detail = "Installed Data Exchange Worker version does not support the doctor subcommand — upgrade to a newer release to enable DEW health checks",
                        Section = "DEW"
                    }
                };
            }

            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelDewDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"DEW doctor exited with code {process.ExitCode}: {PythonProcessHelpers.ExtractStderrTail(stderrText, 3)}",
                    Section = "DEW"
                }
            };
        }

        var checks = PythonDoctorOutputParser.Parse(output.ToString());
        // An empty parse is logged but still returned, so the caller receives no checks rather
        // than an error.
        if (checks.Count == 0)
        {
            _logger.LogWarning("DEW doctor produced no parseable checks; output length={Length}", output.Length);
        }
        // Checks without a section are attributed to the DEW section.
        return checks.Select(c => string.IsNullOrEmpty(c.Section) ? c with { Section = "DEW" } : c).ToList();
    }

    public void Dispose()
    {
        if (workerProcess != null)
        {
            _logger.LogInformation("Disposing DewService: killing data exchange agent process.");
            // Dispose kills the worker outright, with no graceful drain; use StopAsync for a
            // drain.
            workerProcess.Kill();
            workerProcess = null;
        }
        // PID file removal and config cleanup run even when no worker is held, so any prepared
        // temporary credentials are removed.
        DewPaths.TryDeleteWorkerPidFile(backgroundPidFilePath);
        backgroundPidFilePath = null;
        CleanupConfig();
    }

    /// <summary>
    /// Adds or overwrites <c>affinity</c> in the <c>[application]</c> section of the TOML content.
    /// The worker uses this to label all tasks from this run so the backend can correlate them
    /// back to the originating data job.
    /// </summary>
    internal static string InjectAffinityIntoToml(string toml, string affinity)
    {
        // The affinity is inserted verbatim between double quotes, so a value containing a quote
        // or a backslash changes how the TOML parses.
        var affinityLine = "affinity = \"" + affinity + "\"";
        // This checks for an affinity key anywhere in the file, not only under [application], so a
        // key in another section is overwritten in place and no second one is added.
        if (Regex.IsMatch(toml, @"^\s*affinity\s*=", RegexOptions.Multiline))
        {
            // Only a quoted affinity value is replaced; the match consumes the line's leading
            // whitespace, so the replacement line starts at the left margin. The replacement is a
            // delegate rather than a pattern string, so characters such as '$' in the affinity are
            // inserted literally instead of being read as group references.
            return Regex.Replace(toml, @"(?m)^\s*affinity\s*=\s*""[^""]*""", _ => affinityLine);
        }
        // Insert under [application] section
        return Regex.Replace(toml, @"\[application\][^\[]*", m => m.Value.TrimEnd() + "\n" + affinityLine + "\n");
    }

    private static string CreateTempConfigPath()
    {
        // The first 8 hex characters of a GUID give the directory a unique name. The whole
        // directory is deleted on cleanup.
        var dir = Path.Combine(Path.GetTempPath(), "scai_" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, DataExchangeAgentConfigFileName);
    }

    /// <summary>Removes the prepared run config and its temporary directory.</summary>
    public void CleanupActiveConfig() => CleanupConfig();

    private void CleanupConfig()
    {
        // This is a no-op when nothing was prepared, which makes repeated calls harmless.
        if (tempConfigPath == null) return;
        var dir = Path.GetDirectoryName(tempConfigPath);
        try
        {
            if (dir != null && Directory.Exists(dir))
            {
                // The whole directory is deleted, not just the file, because it was created solely
                // for this config.
                Directory.Delete(dir, recursive: true);
                _logger.LogDebug("Deleted temporary config directory at {TempDir}", dir);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to delete temporary config directory at {TempDir}", dir);
        }
        // The path is cleared even when deletion failed, so a failed delete is logged once and not
        // retried.
        tempConfigPath = null;
    }

    /// <summary>
    /// Routes through <see cref="DataExchangeAgentEnvironmentManager"/> which
    /// extends the shared <c>PythonEnvironmentMixin</c>.
    /// </summary>
    protected virtual async Task SetupPythonEnvironmentAsync(
        bool noAutoUpdate = false,
        string? pipInstallExtraGroups = null,
        Action<string>? onOutput = null,
        bool force = false)
    {
        // The base method's arguments are reordered here: force comes first in the manager's
        // signature.
        await _environmentManager.SetupPythonEnvironmentAsync(
            force,
            noAutoUpdate,
            pipInstallExtraGroups,
            onOutput);
    }

    /// <summary>
    /// Builds the argument vector the scai-owned worker runs under: <c>data_exchange_agent</c>
    /// with the prepared config, plus the local results directory when one is given.
    /// </summary>
    internal static List<string> BuildWorkerArguments(string configPath, string? localResultsDirectory = null)
    {
        List<string> arguments =
        [
            "-m", "data_exchange_agent",
            "-c", configPath,
            "--no-server",
        ];

        if (!string.IsNullOrWhiteSpace(localResultsDirectory))
        {
            arguments.Add("--local-results-directory");
            arguments.Add(localResultsDirectory);
        }

        return arguments;
    }

    /// <summary>
    /// Interpreter, arguments, and environment the worker runs under. Split out from
    /// <see cref="StartAsync"/>/<see cref="RunForegroundAsync"/> so tests can assert the pipeline
    /// remains the scai-owned interpreter and environment.
    /// </summary>
    internal PythonLaunchSpec BuildWorkerLaunch(
        string configPath,
        string? localResultsDirectory = null,
        SnowflakeSessionOverrides sessionOverrides = default)
    {
        var pythonExecutable = _environmentManager.GetPythonExecutablePath();
        var pythonEnvBinDir = PythonProcessHelpers.ResolvePythonEnvBinDirectory(pythonExecutable);
        var environmentVariables = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBinDir.FullName);
        // Session overrides are applied before host tracking, so the tracking variables win if
        // both set the same name.
        sessionOverrides.ApplyTo(environmentVariables);
        // Tracks the host process for the worker and points its logs at the data logs directory.
        PythonProcessHelpers.AddHostProcessTracking(
            environmentVariables, "DATA_EXCHANGE_AGENT_LOGS_DIR", ProjectPathUtils.EnsureDataLogsDirectory(_startupOptions));
        return new PythonLaunchSpec(
            pythonExecutable, BuildWorkerArguments(configPath, localResultsDirectory), pythonEnvBinDir.FullName, environmentVariables);
    }

    /// <summary>
    /// Builds the doctor environment with the same child-process variables the worker uses, plus
    /// the resolved Snowflake overrides — the Python doctor needs the identical set to reach the
    /// connection the launch would use.
    /// </summary>
    internal async Task<Dictionary<string, string>> BuildDoctorEnvironmentAsync(string pythonEnvBinDir, string? configPath)
    {
        var environmentVariables = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBinDir);
        var sessionOverrides = await ResolveWorkerSessionOverridesAsync(configPath);
        sessionOverrides.ApplyTo(environmentVariables);
        return environmentVariables;
    }

    /// <summary>
    /// Resolves the Snowflake connection named by the worker config (target connection, else the
    /// task source connection) into the env-var overrides the Python worker reads. A missing or
    /// unreadable config sets nothing.
    /// </summary>
    internal async Task<SnowflakeSessionOverrides> ResolveWorkerSessionOverridesAsync(string? configPath)
    {
        // A null path or a file that cannot be read yields no overrides, so the worker uses its
        // own connection resolution.
        var content = configPath is null ? null : DewConfigReader.TryReadFile(configPath, _logger)?.Content;
        if (content is null)
        {
            return SnowflakeSessionOverrides.None;
        }

        var connectionName =
            DewConfigReader.TryParseTargetConnection(content) ?? DewConfigReader.TryParseTaskSourceConnection(content);
        return await SnowflakeSessionOverrides.ResolveAsync(_credentialsManager, connectionName, _logger);
    }

    /// <summary>
    /// Starts the agent, runs the body, and always-stops the agent in a
    /// <c>try/finally</c>. Composition for callers that want agent lifetime
    /// pinned to a body scope; not depended on by <see cref="StartAsync"/> /
    /// <see cref="StopAsync"/> directly.
    /// </summary>
    public async Task<Result<T>> RunBackgroundAsync<T>(Func<Task<T>> body, Action? onStarted = null, Action? onStopped = null)
    {
        var startResult = await StartAsync();
        if (!startResult.Ok)
        {
            // A failed start still removes the prepared config, so temporary credentials are not
            // left on disk.
            CleanupConfig();
            return Result<T>.Failure(startResult.Error!);
        }

        onStarted?.Invoke();

        try
        {
            var bodyResult = await body();
            return Result<T>.Success(bodyResult);
        }
        finally
        {
            // The worker is stopped before the config is removed, so it never loses its config
            // while still running.
            await StopAsync();
            CleanupConfig();
            onStopped?.Invoke();
        }
    }

    /// <summary>
    /// This matches only uppercase letters and underscores in angle brackets, such as &lt;HOST&gt;.
    /// Lowercase or digits are not treated as placeholders.
    /// </summary>
    [GeneratedRegex(@"<[A-Z_]+>")]
    private static partial Regex PlaceholderRegex();

    private static readonly Regex PlaceholderPattern = PlaceholderRegex();

    /// <summary>
    /// Resolved source-connection block: the legacy engine key plus the field-built body
    /// (see <see cref="DewConfigBuilder.ExtractSourceConnectionInfo"/>).
    /// </summary>
    private sealed record DewSourceSection(string Engine, DewConfigBuilder.SourceConnectionInfo Info);
}
