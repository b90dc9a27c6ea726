/*
 * Lists saved connections, either as a summary of Snowflake plus every source database and ETL
 * platform, or, when a source language is given, as a detailed table for one database or platform.
 * ExecuteCommandAsync picks the mode. Both modes read each section through ReadDatabaseGroupAsync
 * or ReadEtlGroup into ConnectionGroup records. When JsonEnvelope is active, the result is stored
 * as a JSON object and no console table is written; otherwise Spectre tables are printed.
 * Snowflake connections come from a separate provider and appear only in the summary.
 */
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Microsoft.Extensions.Logging;
using Spectre.Console;
using Spectre.Console.Cli;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

namespace Snowflake.SnowConvert.Cli.Commands.Connection.List;

public class ListConnectionCommand : SimpleCommandBase<ListConnectionSettings>
{
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly SnowflakeConnectionsProvider _snowflakeConnectionsProvider;
    /// <summary>
    /// Supplies the ETL platforms for the summary and for name resolution; their connections are
    /// read through _etlConnections keyed by the platform's Name.
    /// </summary>
    private readonly IEtlPlatformCatalog _etlCatalog;
    private readonly IEtlConnectionStore _etlConnections;

    public ListConnectionCommand(
        CommandDependencies dependencies,
        ITomlCredentialsManager credentialsManager,
        SnowflakeConnectionsProvider snowflakeConnectionsProvider,
        IEtlPlatformCatalog etlCatalog,
        IEtlConnectionStore etlConnections)
        : base(dependencies)
    {
        _credentialsManager = credentialsManager;
        _snowflakeConnectionsProvider = snowflakeConnectionsProvider;
        _etlCatalog = etlCatalog;
        _etlConnections = etlConnections;
    }

    /// <summary>
    /// One section of the connection list (database or ETL platform) with its name, source file path,
    /// default connection, and the connections it holds. Collected once per command invocation so the
    /// text and JSON representations cannot drift over which platforms are listed.
    /// </summary>
    private sealed record ConnectionGroup(
        string TypeLabel,
        string FilePath,
        string? DefaultConnectionName,
        IReadOnlyList<KeyValuePair<string, DbCredentials>> Connections);

    /// <summary>
    /// All connection entries this command manages: every source database first, then each detected
    /// ETL platform. Future ETL tools register as additional sections here.
    /// </summary>
    private async Task<List<ConnectionGroup>> CollectSourceGroupsAsync()
    {
        // Sections are read one at a time: database types in the order of SourceDatabaseTypes,
        // then ETL platforms in catalog order. Empty sections are kept here, and each caller skips
        // them itself.
        var groups = new List<ConnectionGroup>();
        foreach (var dbType in DatabaseCapabilities.SourceDatabaseTypes)
        {
            groups.Add(await ReadDatabaseGroupAsync(dbType));
        }
        groups.AddRange(_etlCatalog.All.Select(ReadEtlGroup));
        return groups;
    }

    /// <summary>
    /// The section label is the enum name. Any failure from the credentials manager propagates to
    /// the caller, unlike the ETL path.
    /// </summary>
    private async Task<ConnectionGroup> ReadDatabaseGroupAsync(DbType dbType)
    {
        var typeName = dbType.ToString();
        var filePath = _credentialsManager.GetConfigPathForDbType(dbType);
        var defaultName = await _credentialsManager.GetDefaultConnectionName(dbType);
        var connectionsDict = await _credentialsManager.ListCredentialsAsync(dbType);
        return new ConnectionGroup(typeName, filePath, defaultName, connectionsDict.ToList());
    }

    /// <summary>
    /// Failed store results are absorbed. A failed default lookup becomes null, and a failed list
    /// becomes an empty section, which the summary then skips. Each profile is keyed by its Id.
    /// </summary>
    private ConnectionGroup ReadEtlGroup(EtlPlatformManifest platform)
    {
        var listResult = _etlConnections.List(platform.Name);
        var defaultResult = _etlConnections.GetDefaultConnectionName(platform.Name);
        return new ConnectionGroup(
            platform.ConnectionTypeLabel,
            _etlConnections.GetFilePath(platform.Name),
            defaultResult.Ok ? defaultResult.Data : null,
            listResult.Ok
                ? listResult.Data.Select(p => new KeyValuePair<string, DbCredentials>(p.Id, p)).ToList()
                : []);
    }

    protected override string CommandName => "list";
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;
    // scai connection list doesn't involve Snowflake operations
    protected override bool RequiresSnowflakeAccount => false;

    /// <summary>
    /// Only the requested source language goes into telemetry, not connection names or credentials.
    /// </summary>
    protected override object? GetTelemetryPayloadForStartedEvent(ListConnectionSettings settings) =>
        new { SourceLanguage = settings.SourceLanguage };

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, ListConnectionSettings settings, CancellationToken cancellationToken)
    {
        // If no source language is provided, list all connections (Snowflake + all source databases)
        if (string.IsNullOrEmpty(settings.SourceLanguage))
        {
            return await DisplayConnectionSummaryAsync();
        }

        // If source language is provided, list only that specific source database's connections
        return await DisplayDetailedConnectionsAsync(settings.SourceLanguage);
    }

    private async Task<Result> DisplayConnectionSummaryAsync()
    {
        // List Snowflake connections from ~/.snowflake/connections.toml along with the specific
        // source config files each connection was read from.
        var snowflakeConnections = _snowflakeConnectionsProvider.ListConnectionsWithSources();
        // A failed default lookup is treated as having no default. Since a non-null name never
        // equals null, no Snowflake row is then marked as default.
        var snowflakeDefaultResult = _snowflakeConnectionsProvider.GetDefaultConnectionName();
        var snowflakeDefaultName = snowflakeDefaultResult.Ok ? snowflakeDefaultResult.Data : null;

        var snowflakeRows = snowflakeConnections
            .Select(c =>
            {
                // The comparison ignores case, so a connection named "Prod" counts as default when
                // the default is "prod". Every other default check in this command compares the
                // same way.
                var isDefault = string.Equals(c.Name, snowflakeDefaultName, StringComparison.OrdinalIgnoreCase);
                return (Name: c.Name, Source: c.Source, IsDefault: isDefault);
            })
            .ToList();

        // The JSON branch runs after the Snowflake rows are built so both outputs use the same
        // rows. It returns before any console output is written.
        if (await TryEmitConnectionSummaryJsonAsync(snowflakeRows, snowflakeDefaultName))
        {
            return Result.Success();
        }

        var hasAnyConnections = false;
        if (snowflakeConnections.Count > 0)
        {
            Console.WriteLine();
            hasAnyConnections = true;
            Console.MarkupLine("[bold]Snowflake connections[/]");

            var table = ConsoleFormatters.CreateTable()
                .AddColumn("Connection name")
                .AddColumn("Is Default?");
            foreach (var row in snowflakeRows)
            {
                table.AddRow(FormatCell(row.Name, row.IsDefault), FormatCell(row.IsDefault.ToString(), row.IsDefault));
            }
            Console.Write(table);

            // A source file is printed once even when several connections were read from it.
            foreach (var filePath in snowflakeRows.Select(r => r.Source).Distinct())
            {
                Console.DimLine($"Reading from \"{filePath}\"");
            }
            Console.WriteLine();
        }

        // Display source database connections across all source database types
        Spectre.Console.Table? sourceTable = null;
        var sourceFilePathLines = new List<string>();

        foreach (var group in await CollectSourceGroupsAsync())
        {
            if (group.Connections.Count == 0)
                continue;

            // The table is created on the first non-empty section. If every section is empty it
            // stays null, which also tells the code below to skip the whole source block, header
            // included.
            sourceTable ??= ConsoleFormatters.CreateTable()
                .AddColumn("Database Type")
                .AddColumn("Connection name")
                .AddColumn("Is Default?");

            // This line is added only for non-empty sections, so empty files are not listed. All
            // such lines are printed together after the table.
            sourceFilePathLines.Add($"Reading {group.TypeLabel} connections from \"{group.FilePath}\"");

            foreach (var (connectionName, _) in group.Connections)
            {
                var isDefault = string.Equals(connectionName, group.DefaultConnectionName, StringComparison.OrdinalIgnoreCase);
                sourceTable.AddRow(
                    FormatCell(group.TypeLabel, isDefault),
                    FormatCell(connectionName, isDefault),
                    FormatCell(isDefault.ToString(), isDefault));
            }
        }

        if (sourceTable != null)
        {
            hasAnyConnections = true;
            Console.MarkupLine("[bold]Source connections[/]");
            Console.Write(sourceTable);
            foreach (var line in sourceFilePathLines)
                Console.DimLine(line);
            Console.WriteLine();
        }

        // The warning appears only when both the Snowflake list and every source section are
        // empty. The command still succeeds in that case.
        if (!hasAnyConnections)
        {
            Console.Warning("No connections found.");
            return Result.Success();
        }

        Console.WriteLine("To see connection details:");
        Console.MarkupLine("- Snowflake: " + ConsoleFormatters.Highlight("snow connection list", AnsiColor.Teal));
        Console.MarkupLine("- Source database: " + ConsoleFormatters.Highlight("scai connection list --source-language <LANGUAGE>", AnsiColor.Teal));
        Console.MarkupLine("\n[dim]Snowflake connections are managed by the Snowflake CLI (" + ConsoleFormatters.Highlight("snow", AnsiColor.Teal) + ").[/]");
        return Result.Success();
    }

    /// <summary>
    /// When <see cref="JsonEnvelope"/> is active, records the connection summary payload instead of text tables.
    /// </summary>
    /// <returns>True when JSON was captured; false when the caller should use text output.</returns>
    private async Task<bool> TryEmitConnectionSummaryJsonAsync(
        List<(string Name, string Source, bool IsDefault)> snowflakeRows,
        string? snowflakeDefaultName)
    {
        // When this returns false, the caller goes on to print tables. That path calls
        // CollectSourceGroupsAsync itself, so the groups are read once per invocation in either
        // mode.
        if (!JsonEnvelope.IsActive)
        {
            return false;
        }

        var sources = new List<ListConnectionSummarySourceJson>();
        foreach (var group in await CollectSourceGroupsAsync())
        {
            if (group.Connections.Count == 0)
                continue;

            // Each connection carries only its name and a default flag. Credentials are not part
            // of the summary JSON.
            var conns = group.Connections
                .Select(kv => new ListConnectionSummarySourceConnectionJson(
                    kv.Key,
                    string.Equals(kv.Key, group.DefaultConnectionName, StringComparison.OrdinalIgnoreCase)))
                .ToList();

            sources.Add(new ListConnectionSummarySourceJson(
                group.TypeLabel,
                group.FilePath,
                group.DefaultConnectionName,
                conns));
        }

        // This is true if any Snowflake row or any non-empty source section exists. For example,
        // zero Snowflake connections plus one ETL connection still gives true.
        var hasAny = snowflakeRows.Count > 0 || sources.Count > 0;

        var snowflakeJson = new ListConnectionSummarySnowflakeJson(
            snowflakeDefaultName,
            snowflakeRows.Select(r => new ListConnectionSummarySnowflakeConnectionJson(r.Name, r.Source, r.IsDefault)).ToList(),
            snowflakeRows.Select(r => r.Source).Distinct().ToList());

        // Source files are deduplicated the same way as in the text output.
        JsonEnvelope.SetResult(new ListConnectionSummaryJsonResult("summary", hasAny, snowflakeJson, sources));
        return true;
    }

    /// <summary>
    /// Plain text is escaped so that square brackets in names or JSON are not read as Spectre
    /// markup. Highlighted text is passed to SuccessColor instead.
    /// </summary>
    private static string FormatCell(string text, bool highlight)
    {
        if (!highlight)
        {
            return text.EscapeMarkup();
        }

        return ConsoleFormatters.SuccessColor(text);
    }

    private async Task<Result> DisplayDetailedConnectionsAsync(string sourceLanguage)
    {
        ConnectionGroup group;

        // Prefer DbType; when unknown, fall back to ETL platforms
        if (ConnectionCommandUtils.TryParseAndValidateDbType(sourceLanguage, out var dbType))
        {
            group = await ReadDatabaseGroupAsync(dbType);
        }
        else if (ConnectionCommandUtils.TryResolveEtlPlatform(_etlCatalog, sourceLanguage, out var platform))
        {
            group = ReadEtlGroup(platform);
        }
        else
        {
            // Neither a database type nor an ETL platform matched. The unknown value is passed to
            // the failure as the sourceLanguage argument.
            return Result.Failure("CNX0019", ("sourceLanguage", sourceLanguage));
        }

        var connectionsDict = group.Connections;
        var defaultConnectionName = group.DefaultConnectionName;
        var filePath = group.FilePath;

        // Rows are built before the output mode is chosen, so the JSON result and the table show
        // the same masked credentials and default flags.
        var detailRows = connectionsDict
            .Select(kv => new ListConnectionDetailedConnectionJson(
                kv.Key,
                group.TypeLabel,
                ConnectionCommandUtils.SerializeCredentialsToJsonWithMaskedSecrets(kv.Value),
                string.Equals(kv.Key, defaultConnectionName, StringComparison.OrdinalIgnoreCase)))
            .ToList();

        // JSON is emitted even when the list is empty: detailRows is then an empty array. The text
        // path prints a message instead.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new ListConnectionDetailedJsonResult(
                "detailed",
                sourceLanguage,
                group.TypeLabel,
                filePath,
                defaultConnectionName,
                detailRows));
            return Result.Success();
        }

        // The file path is not printed when there are no connections.
        if (connectionsDict.Count == 0)
        {
            Console.MarkupLine("No connections found");
            return Result.Success();
        }

        // Display file path in dim gray
        Console.DimLine($"Reading connections from \"{filePath}\"");
        Console.Spacing(1);

        // Every column of the default row is highlighted, not only its name.
        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Connection Name")
            .AddColumn("Connection Type")
            .AddColumn("Credentials")
            .AddColumn("Is Default?");

        foreach (var row in detailRows)
        {
            table.AddRow(
                FormatCell(row.Name, row.IsDefault),
                FormatCell(row.ConnectionType, row.IsDefault),
                FormatCell(row.CredentialsMaskedJson, row.IsDefault),
                FormatCell(row.IsDefault.ToString(), row.IsDefault));
        }

        Console.Write(table);

        return Result.Success();
    }
}
