using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Services.Reports;
using Snowflake.SnowConvert.Jobs.Services.Selectors.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Selectors;

/// <summary>
/// Resolves tables from either a predefined selector file or the default codeunits report.
/// </summary>
public class TableSelectorResolver : ITableSelectorResolver
{
    private const string TableCategory = "TABLE";
    private const string DatabaseCategory = "DATABASE";
    private const string NotAvailable = "N/A";
    private readonly IObjectSelectorReader _selectorReader;
    private readonly ITopLevelCodeUnitsReportReader _reportReader;
    private readonly ILogger<TableSelectorResolver> _logger;

    /// <summary>
    /// Creates a new instance of <see cref="TableSelectorResolver"/>.
    /// </summary>
    /// <param name="selectorReader">Reader used when resolving tables from selector files.</param>
    /// <param name="reportReader">Reader used when resolving tables from the codeunits report.</param>
    /// <param name="logger">Logger used to track table resolution behavior.</param>
    public TableSelectorResolver(
        IObjectSelectorReader selectorReader,
        ITopLevelCodeUnitsReportReader reportReader,
        ILogger<TableSelectorResolver> logger)
    {
        _selectorReader = selectorReader;
        _reportReader = reportReader;
        _logger = logger;
    }

    /// <summary>
    /// Resolves table selectors either from a predefined selector file or from the codeunits report.
    /// </summary>
    /// <param name="projectRoot">Project root containing SnowConvert artifacts and selector files.</param>
    /// <param name="selectorFileName">Optional selector file name.</param>
    /// <param name="connectionDatabase">Optional database from the connection, used as fallback for missing SourceDatabase.</param>
    /// <returns>List of resolved table selectors.</returns>
    public Result<IReadOnlyList<SelectorObject>> ResolveTableSelectors(
        string projectRoot,
        string? selectorFileName,
        string? connectionDatabase = null)
    {
        // A whitespace-only file name counts as no selection, so the report path is taken instead
        // of failing on a blank name.
        if (!string.IsNullOrWhiteSpace(selectorFileName))
        {
            _logger.LogInformation("Resolving tables from selector file: {SelectorFileName}", selectorFileName);
            return ReadTablesFromSelector(projectRoot, selectorFileName);
        }

        _logger.LogInformation("Resolving tables from codeunits report");
        return ReadTablesFromCodeUnitsReport(projectRoot, connectionDatabase);
    }

    private Result<IReadOnlyList<SelectorObject>> ReadTablesFromSelector(string projectRoot, string selectorFileName)
    {
        var result = _selectorReader.ReadSelector(projectRoot, selectorFileName);
        if (!result.Ok)
        {
            return Result<IReadOnlyList<SelectorObject>>.Failure(result.Error!);
        }

        // Selector files may list views, procedures and other objects; only entries typed TABLE or
        // Table in any casing are kept, and an empty result is still a success.
        var tables = result.Data!
            .Where(obj => IsTable(obj.Type))
            .ToList();

        _logger.LogInformation("Found {Count} tables in selector file", tables.Count);
        return Result<IReadOnlyList<SelectorObject>>.Success(tables);
    }

    private Result<IReadOnlyList<SelectorObject>> ReadTablesFromCodeUnitsReport(string projectRoot, string? connectionDatabase)
    {
        var reportResult = _reportReader.ReadReport(projectRoot);
        if (!reportResult.Ok)
        {
            _logger.LogError("Failed to read codeunits report from project: {ProjectRoot}", projectRoot);
            return Result<IReadOnlyList<SelectorObject>>.Failure(reportResult.Error!);
        }

        var report = reportResult.Data!;

        // Find DATABASE row to extract real database name
        var databaseFromReport = report.CodeUnits
            .Where(row => string.Equals(row.Category, DatabaseCategory, StringComparison.OrdinalIgnoreCase))
            .Select(row => row.CodeUnitName)
            .FirstOrDefault();

        if (databaseFromReport is not null)
        {
            _logger.LogDebug("Found DATABASE row in report with name: {DatabaseName}", databaseFromReport);
        }

        // Every table row is converted even when no replacement database is known, so rows can
        // still carry N/A as their source database.
        var tables = report.CodeUnits
            .Where(row => IsTable(row.Category))
            .Select(row => ConvertToSelectorObject(row, databaseFromReport, connectionDatabase))
            .ToList();

        _logger.LogInformation("Found {Count} tables in codeunits report", tables.Count);
        return Result<IReadOnlyList<SelectorObject>>.Success(tables);
    }

    private static bool IsTable(string typeOrCategory)
    {
        // The second comparison repeats the first under case-insensitive matching; either spelling
        // from a report or selector file matches.
        return string.Equals(typeOrCategory, TableCategory, StringComparison.OrdinalIgnoreCase)
            || string.Equals(typeOrCategory, "Table", StringComparison.OrdinalIgnoreCase);
    }

    private static SelectorObject ConvertToSelectorObject(TopLevelCodeUnitRow row, string? databaseFromReport, string? connectionDatabase)
    {
        // Use SourceDatabase from report, replace "N/A" with database from report or connection
        var sourceDatabase = row.SourceDatabase;
        // Only the literal N/A is replaced, in any casing; a null or empty SourceDatabase passes
        // through unchanged.
        if (string.Equals(sourceDatabase, NotAvailable, StringComparison.OrdinalIgnoreCase))
        {
            // The report's own DATABASE row wins over the connection; if both are null the value
            // stays N/A rather than becoming null.
            sourceDatabase = databaseFromReport ?? connectionDatabase ?? sourceDatabase;
        }

        return new SelectorObject
        {
            CodeUnitId = row.CodeUnitId,
            Type = row.Category,
            Source = new ObjectLocation
            {
                Database = sourceDatabase,
                Schema = row.SourceSchema,
                Name = row.CodeUnitName
            },
            Target = new ObjectLocation
            {
                Database = row.SnowflakeDatabase,
                Schema = row.SnowflakeSchema,
                Name = row.SnowflakeName
            }
        };
    }
}
