using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using static Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models.CodeDeploymentOptions;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Reads and parses TopLevelCodeUnits.*.*.csv reports for non-interactive execution.
/// </summary>
public class TopLevelCodeUnitsReportReader : ITopLevelCodeUnitsReportReader
{
    private readonly ILogger<TopLevelCodeUnitsReportReader> logger;
    private const string TopLevelCodeUnitsReportPattern = "TopLevelCodeUnits.*.*.csv";
    private const string SuccessStatus = "Success";

    public TopLevelCodeUnitsReportReader(ILogger<TopLevelCodeUnitsReportReader> logger)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Gets deployable objects from the TopLevelCodeUnits report.
    /// This is the stateless method for non-interactive deploy.
    /// </summary>
    public Result<IReadOnlyList<CodeDeploymentObject>> GetDeployableObjects(string projectRoot)
    {
        var reportResult = FindAndReadReport(projectRoot);
        if (!reportResult.Ok)
        {
            return Result<IReadOnlyList<CodeDeploymentObject>>.Failure(reportResult.Error);
        }

        // Only the rows and the converted path are needed here; the report path is discarded.
        // MapCategoryToObjectType runs twice per row, and the second call's .Value is safe only
        // because IsDeployable has already rejected null types.
        var (rows, _, convertedPath) = reportResult.Data;
        var deployableObjects = rows
            .Where(row => IsDeployable(row, MapCategoryToObjectType(row.Category)))
            .Select(row => ConvertToDeploymentObject(
                row, MapCategoryToObjectType(row.Category).Value, convertedPath))
            .ToList();

        logger.LogInformation("Found {Count} deployable objects from report", deployableObjects.Count);

        // An empty result is a failure rather than an empty success, so callers never receive a
        // zero-length list from this method.
        if (deployableObjects.Count == 0)
        {
            return Result<IReadOnlyList<CodeDeploymentObject>>.Failure("DEP0001");
        }

        // If all objects have deployment order 0 or null, assign order based on object type
        AssignDeploymentOrderByTypeIfNeeded(deployableObjects);

        return Result<IReadOnlyList<CodeDeploymentObject>>.Success(deployableObjects);
    }

    /// <summary>
    /// Assigns deployment order based on object type when the report is not populated.
    /// </summary>
    private void AssignDeploymentOrderByTypeIfNeeded(List<CodeDeploymentObject> objects)
    {
        // Check if all objects have deployment order 0 or null (not populated)
        bool needsTypeBasedOrdering = objects.All(o => o.DeploymentOrder == null || o.DeploymentOrder == 0);

        // Ordering is all or nothing. If even one object has a non-zero order, every order from
        // the report is kept as is, including nulls and zeros.
        if (!needsTypeBasedOrdering)
        {
            logger.LogDebug("Objects have varying deployment orders, skipping type-based assignment");
            return;
        }

        logger.LogInformation("All objects have deployment order of 0 or null, assigning order based on object type");

        // This overwrites every order, so objects of the same type share one value. For example,
        // three tables all get 2.
        foreach (var obj in objects)
        {
            obj.DeploymentOrder = GetDeploymentOrderByType(obj.Type);
        }
    }

    /// <summary>
    /// Gets the deployment order priority based on object type.
    /// Lower numbers are deployed first.
    /// Order: Database=0, Schema=1, Table=2, View=3, Other=4
    /// </summary>
    private static int GetDeploymentOrderByType(TopLevelObjectType objectType)
    {
        // Procedures, functions, sequences, materialized views and the other mapped types fall
        // into the last bucket together, so their relative order is left to the caller.
        return objectType switch
        {
            TopLevelObjectType.Database => 0,
            TopLevelObjectType.Schema => 1,
            TopLevelObjectType.Table => 2,
            TopLevelObjectType.View => 3,
            _ => 4
        };
    }

    public Result<TopLevelCodeUnitsReport> ReadReport(string projectRoot)
    {
        var reportResult = FindAndReadReport(projectRoot);
        if (!reportResult.Ok)
        {
            return Result<TopLevelCodeUnitsReport>.Failure(reportResult.Error);
        }

        var (rows, reportPath, _) = reportResult.Data;
        logger.LogInformation("Read {Count} code units from report", rows.Count);

        return Result<TopLevelCodeUnitsReport>.Success(new TopLevelCodeUnitsReport
        {
            ReportFileName = Path.GetFileName(reportPath),
            CodeUnits = rows
        });
    }

    /// <summary>
    /// Finds the report file, reads its content, and returns the data with the full report path.
    /// </summary>
    private Result<(List<TopLevelCodeUnitRow> Rows, string ReportPath, string ConvertedPath)> FindAndReadReport(string projectRoot)
    {
        // The report is searched for relative to the "snowflake" folder, not the project root. The
        // same path is later used as the base for each object's file path.
        var convertedPath = Path.Combine(projectRoot, "snowflake");
        if (!Directory.Exists(convertedPath))
        {
            return Result<(List<TopLevelCodeUnitRow>, string, string)>.Failure("RPT0001", ("path", convertedPath));
        }

        var reportPath = FindTopLevelCodeUnitsReport(convertedPath);
        if (reportPath == null)
        {
            return Result<(List<TopLevelCodeUnitRow>, string, string)>.Failure("RPT0002", ("convertedPath", convertedPath));
        }

        logger.LogDebug("Found TopLevelCodeUnits report at: {ReportPath}", reportPath);

        try
        {
            // Any CSV or IO exception while reading is turned into an RPT0003 result, so this
            // method does not throw for a malformed report.
            return Result<(List<TopLevelCodeUnitRow>, string, string)>.Success((ReadCsvReport(reportPath), reportPath, convertedPath));
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to read TopLevelCodeUnits report");
            return Result<(List<TopLevelCodeUnitRow>, string, string)>.Failure("RPT0003", ("error", ex.Message), ("reportPath", reportPath));
        }
    }

    private string? FindTopLevelCodeUnitsReport(string convertedPath)
    {
        // Candidates up to three levels from the converted folder are tried. The outer loop goes
        // over search patterns, so a pattern listed earlier wins even when it only matches in a
        // more distant base.
        var parentPaths = ProjectPaths.GetCandidateBasePaths(convertedPath, 3).ToArray();

        foreach (var searchPattern in ProjectPaths.SnowConvertReportSearchPaths)
        {
            foreach (var searchBase in parentPaths)
            {
                var searchPath = Path.Combine(searchBase, searchPattern);
                if (!Directory.Exists(searchPath))
                {
                    continue;
                }

                var found = SearchForReport(searchPath);
                if (found != null)
                {
                    return found;
                }
            }
        }

        return null;
    }

    private string? SearchForReport(string searchPath)
    {
        try
        {
            // Subfolders are searched recursively, and only the most recently written match in
            // this folder is returned. Ties in write time are resolved by enumeration order.
            return Directory.EnumerateFiles(searchPath, TopLevelCodeUnitsReportPattern, SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTime)
                .FirstOrDefault();
        }
        catch (Exception ex)
        {
            // A folder that cannot be enumerated is skipped with a warning, so the search goes on
            // to the next candidate instead of failing.
            logger.LogWarning(ex, "Failed to search for report in {Path}", searchPath);
            return null;
        }
    }

    /// <summary>
    /// Reads the CSV report using CsvHelper.
    /// Skips header validation and allows missing columns.
    /// Uses header names for column mapping instead of indices.
    /// </summary>
    private List<TopLevelCodeUnitRow> ReadCsvReport(string reportPath)
    {
        // The invariant culture keeps number parsing the same on every machine. Because of the
        // relaxed header and field settings, a missing column leaves the property at its
        // initializer or at its Default attribute.
        var config = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            // Skip header validation
            HeaderValidated = null,
            // Allow missing columns in case they are not present in the CSV
            MissingFieldFound = null,
            // Trim whitespace from headers to match column names
            PrepareHeaderForMatch = args => args.Header.Trim(),
            // Trim whitespace from fields
            TrimOptions = TrimOptions.Trim
        };

        using var reader = new StreamReader(reportPath);
        using var csv = new CsvReader(reader, config);

        // Read records - CsvHelper will use header row to map columns by name
        return csv.GetRecords<TopLevelCodeUnitRow>().ToList();
    }

    private bool IsDeployable(TopLevelCodeUnitRow row, TopLevelObjectType? objectType)
    {
        // Must be successfully converted
        if (!string.Equals(row.ConversionStatus, SuccessStatus, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Must have a file name
        if (string.IsNullOrWhiteSpace(row.FileName))
        {
            return false;
        }

        // Must have an identifier
        if (string.IsNullOrWhiteSpace(row.CodeUnitId))
        {
            return false;
        }

        // Must be a recognized database object type
        // Skip objects with Unknown type (e.g., RENUMBER, TOGRANT)
        if (!objectType.HasValue)
        {
            return false;
        }

        return true;
    }

    private CodeDeploymentObject ConvertToDeploymentObject(TopLevelCodeUnitRow row, TopLevelObjectType objectType, string convertedPath)
    {
        // Build full file path using the converted path (full path to snowflake folder)
        // CSV uses forward slashes, but we need to normalize to the OS-specific path separator
        // First replace forward slashes with the OS separator, then backslashes with the OS separator
        var filePath = Path.Combine(convertedPath, "Output", "SnowConvert", row.FileName);
        // Mixed separators from the report and from Path.Combine all become the OS separator. For
        // example, "a/b\c.sql" becomes "a\b\c.sql" on Windows.
        filePath = filePath.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar);

        // Parse deployment order from CSV (nullable)
        int? deploymentOrder = null;
        // A blank or non-integer value leaves the order null, and it counts as unset during the
        // type-based fallback.
        if (!string.IsNullOrWhiteSpace(row.DeploymentOrder) && int.TryParse(row.DeploymentOrder, out var parsedOrder))
        {
            deploymentOrder = parsedOrder;
        }

        return new CodeDeploymentObject
        {
            FilePath = filePath,
            Name = row.CodeUnitId,
            Type = objectType,
            DeploymentOrder = deploymentOrder
        };
    }

    private TopLevelObjectType? MapCategoryToObjectType(string category)
    {
        if (string.IsNullOrWhiteSpace(category))
        {
            return null;
        }

        // Map SnowConvert report categories to TopLevelObjectType
        // Categories from report: Database, Table, View, Procedure, Function, Trigger, etc.
        return category.ToUpperInvariant() switch
        {
            "DATABASE" => TopLevelObjectType.Database,
            "SCHEMA" => TopLevelObjectType.Schema,
            "TABLE" => TopLevelObjectType.Table,
            "VIEW" => TopLevelObjectType.View,
            "MATERIALIZED VIEW" => TopLevelObjectType.MaterializedView,
            "PROCEDURE" => TopLevelObjectType.Procedure,
            "FUNCTION" => TopLevelObjectType.Function,
            "SEQUENCE" => TopLevelObjectType.Sequence,
            "STAGE" => TopLevelObjectType.Stage,
            "TRIGGER" => TopLevelObjectType.Trigger,
            "TABLE TYPE" => TopLevelObjectType.TableType,
            "UDF HELPER" => TopLevelObjectType.UdfHelper,
            _ => null // Unknown/unsupported types are filtered out
        };
    }
}

/// <summary>
/// Represents a row in the TopLevelCodeUnits.csv report.
/// Uses header names for column mapping (more resilient to schema changes).
/// </summary>
public class TopLevelCodeUnitRow
{
    /// <summary>
    /// If the column is absent or empty, the value becomes 0 instead of throwing a conversion
    /// error.
    /// </summary>
    [CsvHelper.Configuration.Attributes.Default(0)]
    public int LineNumber { get; set; }

    public string FileType { get; set; } = string.Empty;

    public string Category { get; set; } = string.Empty;

    public string CodeUnit { get; set; } = string.Empty;

    public string CodeUnitId { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("CodeUnitName")]
    public string CodeUnitName { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Default(0)]
    public int LinesOfCode { get; set; }

    public string FileName { get; set; } = string.Empty;

    public string ConversionStatus { get; set; } = string.Empty;

    /// <summary>
    /// The header contains a space, so the property name alone would not map to it.
    /// </summary>
    [CsvHelper.Configuration.Attributes.Name("Deployment Order")]
    public string DeploymentOrder { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("SourceDatabase")]
    public string SourceDatabase { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("SourceSchema")]
    public string SourceSchema { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("SnowflakeDatabase")]
    public string SnowflakeDatabase { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("SnowflakeSchema")]
    public string SnowflakeSchema { get; set; } = string.Empty;

    [CsvHelper.Configuration.Attributes.Name("SnowflakeName")]
    public string SnowflakeName { get; set; } = string.Empty;
}
