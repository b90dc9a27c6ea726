/*
 * Finds the newest ObjectReferences CSV report under the project's report search directories,
 * passes its rows and the code units to a rebinder, and writes the parts of each unit the rebinder
 * returns back to the code-unit registry in one batch. Apply drives the flow: ReadLatestReferences
 * locates the file with LatestReport and parses it with ReadReferences, then Write plans and
 * saves. Locate and read errors are logged and become a CVT0047 error that carries the project
 * root. A missing report, an empty row list or an empty plan ends in success with nothing written.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Readers;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

public sealed class SsisPartDependencyRebindService : ISsisPartDependencyRebindService
{
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystemService;
    private readonly ILogger<SsisPartDependencyRebindService> _logger;
    /// <summary>
    /// Key of the one-entry dictionary sent per unit, so each registry update carries only the
    /// unit's parts.
    /// </summary>
    private const string PartsField = "parts";
    private readonly SsisPartDependencyRebinder rebinder;

    public SsisPartDependencyRebindService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystemService,
        ILogger<SsisPartDependencyRebindService> logger)
    {
        _registryProvider = registryProvider;
        _fileSystemService = fileSystemService;
        _logger = logger;
        rebinder = new SsisPartDependencyRebinder();
    }

    public Result Apply(string projectRoot, IReadOnlyList<CodeUnit> units)
    {
        // A report that cannot be located or read stops here before any registry write; a report
        // that was not found arrives as an empty list, not an error.
        if (!ReadLatestReferences(projectRoot).TryRead(out var references, out var error))
        {
            return Result.Failure(error);
        }

        return references.Count == 0 ? Result.Success() : Write(projectRoot, units, references);
    }

    private Result Write(
        string projectRoot,
        IReadOnlyList<CodeUnit> units,
        IReadOnlyList<SsisObjectReferenceRow> references)
    {
        // The rebinder sees every unit and every row, but only the units it returns are written;
        // an empty result never touches the registry.
        var rewritten = rebinder.Plan(units, references);
        if (rewritten.Count == 0)
        {
            return Result.Success();
        }

        // Each update pairs the unit's Id, or an empty string when the Id is null, with its parts.
        var updates = rewritten.Select(unit =>
            (unit.Id ?? string.Empty, (IDictionary<string, object?>)new Dictionary<string, object?>
            {
                [PartsField] = unit.Parts,
            })).ToList();
        if (!_registryProvider.UpdateBatch(
                projectRoot,
                updates,
                new WriteOptions { ChecksumMode = ChecksumMode.Recompute }).TryRead(out var batchResult, out var batchError))
        {
            return Result.Failure(batchError);
        }

        // The batch call can succeed overall yet report failed entries; for example, two failed
        // entries produce the error text "2 registry update(s) failed" under the project root.
        return batchResult.Failed.Count > 0
            ? Failure(projectRoot, $"{batchResult.Failed.Count} registry update(s) failed")
            : Result.Success();
    }

    private Result<IReadOnlyList<SsisObjectReferenceRow>> ReadLatestReferences(string projectRoot)
    {
        string? latestPath;
        // Locating and reading use separate try blocks so the log names either the project root or
        // the report path that failed.
        try
        {
            latestPath = LatestReport(projectRoot);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to locate ObjectReferences for {ProjectRoot}", projectRoot);
            return Result<IReadOnlyList<SsisObjectReferenceRow>>.Failure(FailureError(projectRoot, ex.Message));
        }
        // A null path means no report was found, which is treated as having no references.
        if (latestPath is null)
        {
            return Result<IReadOnlyList<SsisObjectReferenceRow>>.Success([]);
        }
        try
        {
            return Result<IReadOnlyList<SsisObjectReferenceRow>>.Success(ReadReferences(latestPath));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to read ObjectReferences {ReportPath}", latestPath);
            return Result<IReadOnlyList<SsisObjectReferenceRow>>.Failure(FailureError(projectRoot, ex.Message));
        }
    }

    private string? LatestReport(string projectRoot)
    {
        var candidates = new List<string>();
        // Only existing search directories are scanned, and only their top-level files named like
        // ObjectReferences.*.csv become candidates.
        foreach (var relativePath in ProjectPaths.SnowConvertReportSearchPaths)
        {
            var directory = Path.Combine(projectRoot, relativePath);
            if (_fileSystemService.DirectoryExists(directory))
            {
                candidates.AddRange(_fileSystemService.GetFiles(
                    directory,
                    "ObjectReferences.*.csv",
                    SearchOption.TopDirectoryOnly));
            }
        }
        // The pick among candidates is delegated; a null result flows back as "no report".
        return ReportsReader.SelectLatestReportFile([.. candidates]);
    }

    private List<SsisObjectReferenceRow> ReadReferences(string reportPath)
    {
        using var stream = _fileSystemService.OpenRead(reportPath);
        using var reader = new StreamReader(stream);
        // Setting HeaderValidated, MissingFieldFound and BadDataFound to null turns off
        // CsvHelper's default exceptions, so missing columns or malformed fields do not abort the
        // read, and Trim strips whitespace around fields.
        using var csv = new CsvHelper.CsvReader(reader, new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
        {
            HasHeaderRecord = true,
            HeaderValidated = null,
            MissingFieldFound = null,
            BadDataFound = null,
            TrimOptions = CsvHelper.Configuration.TrimOptions.Trim
        });
        csv.Context.RegisterClassMap<SsisObjectReferenceRowMap>();
        // GetRecords is lazy, so the rows are copied into a list before the reader and stream are
        // disposed.
        return [.. csv.GetRecords<SsisObjectReferenceRow>()];
    }

    /// <summary>
    /// Shared CVT0047 error with ProjectRoot and Error arguments, used for both read and write
    /// failures.
    /// </summary>
    private static Error FailureError(string projectRoot, string error) => Result.CreateError(
        "CVT0047",
        ("ProjectRoot", projectRoot),
        ("Error", error));

    private static Result Failure(string projectRoot, string error) => Result.Failure(FailureError(projectRoot, error));

    /// <summary>
    /// Binds the report's underscore-separated header names to the row properties by name, not by
    /// column position.
    /// </summary>
    private sealed class SsisObjectReferenceRowMap : CsvHelper.Configuration.ClassMap<SsisObjectReferenceRow>
    {
        public SsisObjectReferenceRowMap()
        {
            Map(row => row.FileName).Name("FileName");
            Map(row => row.CallerCodeUnit).Name("Caller_CodeUnit");
            Map(row => row.CallerCodeUnitFullName).Name("Caller_CodeUnit_FullName");
            Map(row => row.ReferencedElementDatabase).Name("Referenced_Element_Database");
            Map(row => row.ReferencedElementSchema).Name("Referenced_Element_Schema");
            Map(row => row.ReferencedElementName).Name("Referenced_Element_Name");
            Map(row => row.RelationType).Name("Relation_Type");
        }
    }
}
