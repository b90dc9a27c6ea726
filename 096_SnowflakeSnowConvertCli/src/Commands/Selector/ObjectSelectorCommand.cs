/*
 * Builds an object selector YAML file from the project's top-level code units report. The report
 * is read first, then fallback database names are worked out: one from a DATABASE row in the
 * report, one from the project's source connection credentials. Rows are then filtered by source
 * database, schema and category, and each kept row is mapped to a source and target location. Both
 * fallback fields must be filled before mapping, because GetEffectiveDatabase reads them for every
 * row. The file is written under the selectors folder with a UTC timestamp in its name, and an
 * empty selection fails with OBJ0001 instead of writing a file.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Selectors.Models;
using Snowflake.SnowConvert.Jobs.Services.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Selector;

public class ObjectSelectorCommand : SimpleCommandBase<ObjectSelectorSettings>
{
    private readonly ITopLevelCodeUnitsReportReader _reportReader;
    private readonly YamlWriterService _yamlWriter;
    private readonly ITomlCredentialsManager _credentialsManager;
    /// <summary>
    /// Fallback taken from the report's DATABASE row; it takes precedence over
    /// _sourceConnectionDatabase in GetEffectiveDatabase.
    /// </summary>
    private string? _reportDatabaseName;
    /// <summary>
    /// Database named by the source connection credentials. It stays null when the dialect has no
    /// source connection, when no credentials are found, or when the lookup throws.
    /// </summary>
    private string? _sourceConnectionDatabase;

    protected override string CommandName => "ObjectSelector";

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.None;

    public ObjectSelectorCommand(
        CommandDependencies dependencies,
        ITopLevelCodeUnitsReportReader reportReader,
        YamlWriterService yamlWriter,
        ITomlCredentialsManager credentialsManager) : base(dependencies)
    {
        _reportReader = reportReader;
        _yamlWriter = yamlWriter;
        _credentialsManager = credentialsManager;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ObjectSelectorSettings settings,
        CancellationToken cancellationToken)
    {
        // A failed report read is returned directly, so a missing or unreadable report ends the
        // command.
        var reportResult = _reportReader.ReadReport(ProjectRoot);
        if (!reportResult.Ok)
        {
            return reportResult;
        }

        var report = reportResult.Data!;

        Logger.LogInformation("Reading code units from report");

        // Both fallbacks are resolved before the mapping below, because ConvertToSelectorObject
        // consults them for every blank or "N/A" database.
        TryResolveDatabaseFromReport(report.CodeUnits);

        // Errors inside are logged and swallowed, so a failing source connection lookup only
        // removes that fallback and never ends the command.
        await TryResolveSourceConnectionDatabaseAsync();

        var typeFilter = ParseTypeFilter(settings.Type);

        // Filters compare against the raw SourceDatabase, not the fallback value. A row whose
        // database is "N/A" therefore fails a --database filter even when the fallback would name
        // that database.
        var filteredCodeUnits = report.CodeUnits
            .Where(row => MatchesFilters(row, settings.Database, settings.Schema, typeFilter))
            .ToList();

        Logger.LogInformation("Filtering code units");

        var selectorObjects = filteredCodeUnits
            .Select(ConvertToSelectorObject)
            .ToList();

        if (selectorObjects.Count == 0)
        {
            return Result.Failure("OBJ0001");
        }

        var selectorFile = new ObjectSelectorFile
        {
            SchemaVersion = 1,
            GeneratedAtUtc = DateTime.UtcNow,
            SourceReport = report.ReportFileName,
            Objects = selectorObjects
        };

        // The selectors folder is created up front so the YAML writer has a directory to write
        // into; CreateDirectory does nothing if it already exists.
        Directory.CreateDirectory(Path.Combine(ProjectRoot, ProjectPaths.Selectors));

        // The path is checked with ValidateUnderProjectRoot; a failing check returns its error and
        // no file is written.
        var selectorPathResult = GetSelectorFilePath(ProjectRoot, settings.Name);
        if (!selectorPathResult.Ok)
        {
            return selectorPathResult;
        }

        var outputPath = selectorPathResult.Data!;

        var writeResult = _yamlWriter.Write(selectorFile, outputPath);
        if (!writeResult.Ok)
        {
            return writeResult;
        }

        Console.Spacing(1);
        Console.Success($"Object selector created: {Path.GetFileName(outputPath)}");
        Console.Spacing(1);
        Console.InfoLine("Selector path", outputPath);

        return Result.Success();
    }

    /// <summary>
    /// Source and target databases both go through the fallback. Category is upper-cased, and a
    /// null category becomes an empty Type.
    /// </summary>
    private SelectorObject ConvertToSelectorObject(TopLevelCodeUnitRow row)
    {
        var database = GetEffectiveDatabase(row.SourceDatabase);
        
        var snowflakeDatabase = GetEffectiveDatabase(row.SnowflakeDatabase);

        return new SelectorObject
        {
            CodeUnitId = row.CodeUnitId,
            Type = row.Category?.ToUpperInvariant() ?? string.Empty,
            Source = new ObjectLocation
            {
                Database = database,
                Schema = row.SourceSchema,
                Name = row.CodeUnitName
            },
            Target = new ObjectLocation
            {
                Database = snowflakeDatabase,
                Schema = row.SnowflakeSchema,
                Name = row.SnowflakeName
            }
        };
    }

    /// <summary>
    /// Gets the effective database name, falling back to the report's database row or the source connection if database is empty or N/A.
    /// </summary>
    private string? GetEffectiveDatabase(string? database)
    {
        // Blank values and "N/A" in any letter case use the fallbacks in order. With no fallback,
        // "N/A" comes back unchanged and null becomes "".
        if (string.IsNullOrWhiteSpace(database) || 
            string.Equals(database, "N/A", StringComparison.OrdinalIgnoreCase))
        {
            return _reportDatabaseName ?? _sourceConnectionDatabase ?? database ?? string.Empty;
        }

        return database;
    }

    /// <summary>
    /// Attempts to resolve the source database from the report's DATABASE category row.
    /// </summary>
    private void TryResolveDatabaseFromReport(IReadOnlyList<TopLevelCodeUnitRow> codeUnits)
    {
        // If several DATABASE rows exist, only the first is used; a row with a blank name counts
        // as none.
        var databaseRow = codeUnits.FirstOrDefault(row =>
            string.Equals(row.Category, "DATABASE", StringComparison.OrdinalIgnoreCase));

        if (databaseRow != null && !string.IsNullOrWhiteSpace(databaseRow.CodeUnitName))
        {
            _reportDatabaseName = databaseRow.CodeUnitName;
            Logger.LogInformation("Using database '{Database}' from DATABASE row in report as fallback for N/A values", 
                _reportDatabaseName);
        }
        else
        {
            Logger.LogDebug("No DATABASE category row found in report, will try source connection fallback");
        }
    }

    /// <summary>
    /// Attempts to resolve the database name from the project's source connection.
    /// </summary>
    private async Task TryResolveSourceConnectionDatabaseAsync()
    {
        try
        {
            // Without project metadata the dialect is null, so the method logs and returns before
            // any credentials lookup.
            var sourceDialect = ProjectMetadata?.SourceDialect;
            
            var sourceDbType = sourceDialect?.ToDbType();
            
            if (sourceDbType == null || !DatabaseCapabilities.IsSourceDatabase(sourceDbType.Value))
            {
                Logger.LogDebug("Source dialect {SourceDialect} does not support source connections, skipping database resolution",
                    sourceDialect?.ToString() ?? "Unknown");
                return;
            }

            var sourceConnectionName = ProjectMetadata?.SourceConnection;
            DbCredentials? credentials = null;
            
            // A named source connection is tried first. If no name is set or the load returns
            // null, the default credentials for that database type are used instead.
            if (!string.IsNullOrEmpty(sourceConnectionName))
            {
                credentials = await _credentialsManager.LoadCredentialsAsync(
                    new QualifiedCredentialsId { DbType = sourceDbType.Value, Id = sourceConnectionName });
            }
            
            credentials ??= await _credentialsManager.GetDefaultCredentials(sourceDbType.Value);
            
            if (credentials == null)
            {
                Logger.LogDebug("No default source connection found for {DbType}", sourceDbType.Value);
                return;
            }

            // Only Redshift and SQL Server credential types yield a database; any other type
            // leaves the fallback null.
            _sourceConnectionDatabase = GetDatabaseFromCredentials(credentials);
            
            if (!string.IsNullOrEmpty(_sourceConnectionDatabase))
            {
                Logger.LogInformation("Using database '{Database}' from source connection as fallback for N/A values",
                    _sourceConnectionDatabase);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to resolve source connection database for fallback");
        }
    }

    /// <summary>
    /// Extracts the database name from database credentials.
    /// Handles the type hierarchy: DbCredentials -> BaseRedshiftCredentials/BaseSqlServerCredentials.
    /// </summary>
    private static string? GetDatabaseFromCredentials(DbCredentials credentials)
    {
        return credentials switch
        {
            BaseRedshiftCredentials redshift => GetRedshiftDatabase(redshift),
            BaseSqlServerCredentials sqlServer => sqlServer.Database,
            _ => null
        };
    }

    private static string? GetRedshiftDatabase(BaseRedshiftCredentials credentials)
    {
        // Each Redshift variant carries its own Database property, so each must be matched
        // explicitly; an unlisted subtype gives null.
        return credentials switch
        {
            RedshiftStandardCredentials standard => standard.Database,
            RedshiftIamProvisionedClusterCredentials provisioned => provisioned.Database,
            RedshiftIamServerlessCredentials serverless => serverless.Database,
            _ => null
        };
    }

    /// <summary>
    /// Returns null for blank input, meaning no type filter. Otherwise it splits on commas, trims
    /// and upper-cases, so " table, View ,," becomes {"TABLE","VIEW"}.
    /// </summary>
    private HashSet<string>? ParseTypeFilter(string? typeFilter)
    {
        if (string.IsNullOrWhiteSpace(typeFilter))
        {
            return null;
        }

        return typeFilter
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(t => t.ToUpperInvariant())
            .ToHashSet();
    }

    private bool MatchesFilters(
        TopLevelCodeUnitRow row,
        string? databaseFilter,
        string? schemaFilter,
        HashSet<string>? typeFilter)
    {
        // Each filter applies only when it is non-blank, and comparisons ignore case. A null
        // SourceDatabase never matches a given database filter.
        if (!string.IsNullOrWhiteSpace(databaseFilter) &&
            !string.Equals(row.SourceDatabase, databaseFilter, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (!string.IsNullOrWhiteSpace(schemaFilter) &&
            !string.Equals(row.SourceSchema, schemaFilter, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Input made only of commas, such as " , ", parses to an empty set, and this check then
        // treats it as no filter.
        if (typeFilter != null && typeFilter.Count > 0)
        {
            var category = row.Category?.ToUpperInvariant() ?? string.Empty;
            if (!typeFilter.Contains(category))
            {
                return false;
            }
        }

        return true;
    }

    internal static Result<string> GetSelectorFilePath(string projectRoot, string? name)
    {
        var now = DateTime.UtcNow;

        // The invariant culture keeps the date and time-to-the-second stamp free of locale digits
        // or separators. Two runs with the same name in the same second get the same path.
        var timestamp = now.ToString("yyyy-MM-dd.HHmmss", System.Globalization.CultureInfo.InvariantCulture);

        var fileName = string.IsNullOrWhiteSpace(name)
        ? $"object-selector.{timestamp}.yml"
        : $"{name}.{timestamp}.yml";

        var selectorPath = Path.Combine(projectRoot, ProjectPaths.Selectors, fileName);

        var containment =
            ProjectPathUtils.ValidateUnderProjectRoot(selectorPath, projectRoot);

        if (!containment.Ok)
            return Result<string>.Failure(containment.Error!);

        return Result<string>.Success(selectorPath);
    }
}

[ExcludeFromCodeCoverage]
public class ObjectSelectorSettings : CommandSettings
{
    [CommandOption("-d|--database")]
    [Description("Filter objects by source database name.")]
    public string? Database { get; set; }

    [CommandOption("-s|--schema")]
    [Description("Filter objects by source schema name.")]
    public string? Schema { get; set; }

    [CommandOption("-t|--type")]
    [Description("Filter objects by type (comma-separated, e.g., table,view,procedure).")]
    public string? Type { get; set; }

    /// <summary>
    /// Becomes the file name prefix in GetSelectorFilePath; blank falls back to object-selector.
    /// </summary>
    [CommandOption("-n|--name")]
    [Description("Label for the selector file (becomes <name>.<timestamp>.yml), if not provided, it will be called object-selector.<timestamp>.yml.")]
    public string? Name { get; set; }
}
