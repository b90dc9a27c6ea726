using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Commands.Connection;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using System.ComponentModel;

namespace Snowflake.SnowConvert.Cli.Commands.Query;

/// <summary>
/// Command to execute a query against a source database connection.
/// </summary>
public class SourceQueryCommand : SimpleCommandBase<SourceQueryCommandSettings>
{
    /// <summary>
    /// All five services come in through the constructor and are only read afterwards.
    /// </summary>
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly ISourceQueryService _sourceQueryService;
    private readonly IQueryResultWriter _queryWriter;
    private readonly ISourceDriverResolver _driverResolver;
    private readonly IDriverLoaderCache _driverLoaderCache;
    /// <summary>
    /// Shown wherever a connection name is absent, in telemetry and in error arguments, so a
    /// message never carries an empty name.
    /// </summary>
    private const string DefaultConnectionLabel = "(default)";

    /// <summary>
    /// Initializes a new instance of the <see cref="SourceQueryCommand"/> class.
    /// </summary>
    public SourceQueryCommand(CommandDependencies dependencies, ITomlCredentialsManager credentialsManager, ISourceQueryService sourceQueryService, IQueryResultWriter queryWriter, ISourceDriverResolver driverResolver, IDriverLoaderCache driverLoaderCache) : base(dependencies)
    {
        _credentialsManager = credentialsManager;
        _sourceQueryService = sourceQueryService;
        _queryWriter = queryWriter;
        _driverResolver = driverResolver;
        _driverLoaderCache = driverLoaderCache;
    }

    /// <inheritdoc />
    protected override string CommandName => "execute";

    /// <inheritdoc />
    protected override bool RequiresProject => false;

    /// <inheritdoc />
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    /// <inheritdoc />
    protected override object GetTelemetryPayloadForStartedEvent(SourceQueryCommandSettings settings)
    {
        // The telemetry payload carries only the query length, never the query text, and whether
        // --database was given, not its value.
        return new
        {
            SourceConnection = settings.SourceConnection ?? DefaultConnectionLabel,
            QueryLength = settings.Query?.Length ?? 0,
            HasDatabaseOverride = !string.IsNullOrWhiteSpace(settings.Database)
        };
    }

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, SourceQueryCommandSettings settings, CancellationToken cancellationToken)
    {
        // Checked here as well as being a required option, since a blank or whitespace-only query
        // passes the required check.
        if (string.IsNullOrWhiteSpace(settings.Query))
        {
            return Result.Failure("QRY0001");
        }

        // Credentials are resolved before the database override and the driver, because both of
        // those depend on the connection's engine type.
        var credentialsResult = await ResolveCredentialsAsync(settings);
        // A success with null data is treated as failure too, so every later step can rely on
        // non-null credentials.
        if (!credentialsResult.Ok || credentialsResult.Data is null)
        {
            return Result.Failure(credentialsResult.Error);
        }

        var credentials = credentialsResult.Data;

        // With --database another database is opened than the one in the saved
        // connection. The saved connection itself is not changed.
        var databaseResult = ApplyDatabaseOverride(credentials, settings.Database);
        // A --database given for a non-SQL Server connection stops the command here instead of
        // silently opening the saved database.
        if (!databaseResult.Ok)
        {
            return databaseResult;
        }

        // Some source drivers (Oracle, Teradata) are not bundled with the cli:
        // the driver has to be resolved and loaded before the query runs.
        var driverResult = ResolveExternalDriverIfRequired(credentials.DbType, settings.DriverPath, _driverResolver, _driverLoaderCache);
        // A missing or unloadable driver returns before the spinner starts, so the query is never
        // sent without a driver.
        if (!driverResult.Ok)
        {
            return driverResult;
        }

        // Assigned inside the spinner callback; it stays null if the callback never ran, which the
        // check below reports as a failure.
        Result<List<Dictionary<string, object?>>>? queryResult = null;
        await Console.Status().Spinner(Spinner.Known.Default).StartAsync("Executing query...", async _ => queryResult = await _sourceQueryService.ExecuteQueryAsync(credentials, settings.Query, cancellationToken));

        if (queryResult is null || !queryResult.Ok)
        {
            return Result.Failure(queryResult?.Error);
        }

        // An Ok result with null data writes an empty table. The row limit comes from RowLimit:
        // null means unlimited, otherwise 1000 or --max-rows.
        _queryWriter.WriteResults(queryResult.Data ?? [], settings.RowLimit);
        return Result.Success();
    }

    /// <summary>
    /// Replaces the database the query opens with <paramref name="database"/>,
    /// leaving every other connection parameter as saved. SQL Server only:
    /// another engine uses a database where its connection was made and has
    /// no equivalent of opening one elsewhere.
    /// </summary>
    private static Result ApplyDatabaseOverride(DbCredentials credentials, string? database)
    {
        // Null, empty and whitespace all mean no override, so the saved database is used.
        if (string.IsNullOrWhiteSpace(database))
        {
            return Result.Success();
        }

        // Mutated on the stored credentials object for the duration of this one
        // connection. Nothing is written back: the connection is loaded fresh
        // for every query, so the saved database is what the next one opens.
        if (credentials is not BaseSqlServerCredentials sqlServer)
        {
            return Result.Failure(
                "QRY0008",
                ("connectionName", credentials.Id ?? DefaultConnectionLabel),
                ("dbType", credentials.DbType.ToString()));
        }

        // The name is trimmed, so " master " opens master.
        sqlServer.Database = database.Trim();
        return Result.Success();
    }

    /// <summary>
    /// Resolves credentials for the source connection.
    /// </summary>
    /// <returns>Result containing credentials if successful, failure otherwise.</returns>
    private async Task<Result<DbCredentials>> ResolveCredentialsAsync(SourceQueryCommandSettings settings)
    {
        // Resolve effective connection name: from command line or project.toml
        var effectiveConnection = settings.SourceConnection;
        // The command-line name wins; an empty or whitespace name falls back to the project's
        // source connection, which may also be absent.
        if (string.IsNullOrWhiteSpace(effectiveConnection))
        {
            effectiveConnection = ProjectMetadata?.SourceConnection;
        }

        // Without any name, lookups go to each type's default connection instead of a named one.
        var hasConnectionName = !string.IsNullOrWhiteSpace(effectiveConnection);

        // If SourceLanguage is provided, parse and validate it immediately
        if (!string.IsNullOrWhiteSpace(settings.SourceLanguage))
        {
            // A type that parses as a DbType but is outside the supported list gets its own error,
            // QRY0004, apart from QRY0007 for a name that is no DbType at all.
            if (!ConnectionCommandUtils.TryParseAndValidateDbType(settings.SourceLanguage, out var dbType))
            {
                // Check if it's a valid DbType but just not in the supported list
                if (Enum.TryParse<DbType>(settings.SourceLanguage, true, out _))
                {
                    return Result<DbCredentials>.Failure("QRY0004");
                }

                return Result<DbCredentials>.Failure("QRY0007", ("sourceLanguage", settings.SourceLanguage), ("supported", DatabaseCapabilities.SourceDatabaseTypesDisplayString));
            }

            // Load credentials filtered by the specified DbType
            var filteredCredentials = hasConnectionName
                ? await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId { DbType = dbType, Id = effectiveConnection! })
                : await _credentialsManager.GetDefaultCredentials(dbType);

            // With a type given, no other type is tried: a miss fails at once with QRY0003.
            if (filteredCredentials is not null)
            {
                return Result<DbCredentials>.Success(filteredCredentials);
            }

            // No credentials found for the specified type
            return Result<DbCredentials>.Failure(
                "QRY0003",
                ("connectionName", effectiveConnection ?? DefaultConnectionLabel));
        }

        // No SourceLanguage provided - auto-detect based on connection name or default
        foreach (var dbType in DatabaseCapabilities.SourceDatabaseTypes)
        {
            // Types are tried in the order of SourceDatabaseTypes, and the first match wins, so a
            // name saved under two types resolves to the earlier type.
            var creds = hasConnectionName
                ? await _credentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId { DbType = dbType, Id = effectiveConnection! })
                : await _credentialsManager.GetDefaultCredentials(dbType);

            if (creds is not null)
            {
                return Result<DbCredentials>.Success(creds);
            }
        }

        return Result<DbCredentials>.Failure(
            "QRY0003",
            ("connectionName", effectiveConnection ?? DefaultConnectionLabel));
    }
}

/// <summary>
/// Settings for the source query command.
/// </summary>
[ExcludeFromCodeCoverage]
public class SourceQueryCommandSettings : SnowflakeConnectionSettings, ISourceConnectionSettings, IDriverPathSettings
{
    /// <summary>
    /// Gets or sets the SQL query to execute.
    /// </summary>
    [CommandOption("-q|--query <QUERY>")]
    [Description("SQL query to execute on the source system")]
    public required string Query { get; set; }

    /// <inheritdoc />
    [CommandOption("-s|--source-connection <SOURCE_CONNECTION>")]
    [Description("Name of the source connection to use for query execution. If omitted, the default source connection is used.")]
    public string? SourceConnection { get; set; }

    /// <summary>
    /// Gets or sets the source language/database type.
    /// </summary>
    [CommandOption("-l|--source-language <SOURCE_LANGUAGE>")]
    [Description("Source database type (SqlServer, Redshift, Teradata, Oracle, Postgresql). If omitted, auto-detected from the connection name.")]
    public string? SourceLanguage { get; set; }

    /// <summary>
    /// Gets or sets the database to open for this query instead of the one
    /// the source connection names.
    /// </summary>
    /// <remarks>
    /// The connection is not changed. SQL Server only: another engine
    /// connects to one database and has nothing to switch.
    /// </remarks>
    [CommandOption("--database <DATABASE>")]
    [Description(
        "SQL Server only: database to open for this query instead of the connection's own. The saved connection is not changed. Use master to list the databases the login can open when its own database can't be opened.")]
    public string? Database { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether row limit should be disabled for query results.
    /// </summary>
    [CommandOption("--no-limit")]
    [Description("Disables the row limit on query results. By default, results are capped at 1000 rows. Only applies when --json is active.")]
    public bool NoLimit { get; set; } = false;

    /// <summary>
    /// Gets or sets the maximum number of rows to return when <see cref="NoLimit"/> is false.
    /// </summary>
    [CommandOption("--max-rows <MAX_ROWS>")]
    [Description("Most rows to return (default 1000). A result cut short says so. Cannot be combined with --no-limit.")]
    public int? MaxRows { get; set; }

    /// <summary>
    /// Gets the effective row limit to enforce, or null when unlimited.
    /// Defaults to 1000 when <see cref="NoLimit"/> is false and <see cref="MaxRows"/> is not set.
    /// </summary>
    public int? RowLimit => NoLimit ? null : MaxRows ?? 1000;

    /// <inheritdoc />
    public override ValidationResult Validate()
    {
        // Both options set the row limit, so giving both is refused, not settled by precedence.
        if (NoLimit && MaxRows is not null)
        {
            return ValidationResult.Error("--max-rows cannot be combined with --no-limit.");
        }

        // Zero or negative limits are refused; 1 is the smallest result size allowed.
        if (MaxRows is not null && MaxRows < 1)
        {
            return ValidationResult.Error("--max-rows must be at least 1.");
        }

        // An empty or whitespace --database is an error here, while an absent option is allowed;
        // ApplyDatabaseOverride would otherwise ignore it silently.
        if (Database is not null && string.IsNullOrWhiteSpace(Database))
        {
            return ValidationResult.Error("--database needs a database name.");
        }

        // Base validation runs only after these checks pass, so its errors appear only once these
        // hold.
        return base.Validate();
    }

    /// <summary>
    /// Gets or sets path to a local .nupkg or extracted driver directory.
    /// </summary>
    [CommandOption("--driver-path <DRIVER_PATH>")]
    [Description("Path to the source database driver (.dll or .nupkg). Required for Oracle and Teradata if not previously cached.")]
    public string? DriverPath { get; set; }

    /// <inheritdoc />
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }
}
