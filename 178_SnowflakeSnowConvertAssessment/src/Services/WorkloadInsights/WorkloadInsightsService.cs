/*
 * Validates a request, then picks the reader and aggregator pair for the source dialect and
 * streams every input file through one aggregator into a single result, which is serialized to a
 * timestamped JSON file under the project root. Validation failures come back as failed results
 * without throwing. Any exception during reading, aggregation or writing is caught and turned into
 * an ASM0033 failure that names the last input file started. The Teradata and Redshift paths
 * collect non-fatal warnings into the returned output, while the SQL Server path passes no warning
 * callback.
 */
using Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Orchestrates the workload-insights pipeline: read → aggregate → build result → write JSON.
/// Errors reported through <see cref="Result"/>: ASM0032 (bad input), ASM0033 (read
/// error), ASM0034 (dialect not supported).
/// </summary>
public sealed class WorkloadInsightsService : IWorkloadInsightsService
{
    private readonly IFileSystemService _fileSystem;
    /// <summary>
    /// The .xel reader is held through the interface so it can be replaced, while the Teradata and
    /// Redshift readers are concrete types.
    /// </summary>
    private readonly IWorkloadInsightsEventReader _xelReader;
    private readonly TeradataWorkloadInsightsEventReader _teradataReader;
    private readonly RedshiftWorkloadInsightsEventReader _redshiftReader;
    private readonly ILogger<WorkloadInsightsService> _logger;

    /// <summary>
    /// Wires the default readers, with both CSV readers built over the same injected file system as
    /// the service.
    /// </summary>
    public WorkloadInsightsService(IFileSystemService fileSystem, ILogger<WorkloadInsightsService> logger)
        : this(fileSystem, new XelWorkloadInsightsEventReader(), new TeradataWorkloadInsightsEventReader(fileSystem), new RedshiftWorkloadInsightsEventReader(fileSystem), logger)
    {
    }

    /// <summary>
    /// Replaces only the .xel reader and keeps the default Teradata and Redshift readers.
    /// </summary>
    internal WorkloadInsightsService(
        IFileSystemService fileSystem,
        IWorkloadInsightsEventReader reader, // seam for tests
        ILogger<WorkloadInsightsService> logger)
        : this(fileSystem, reader, new TeradataWorkloadInsightsEventReader(fileSystem), new RedshiftWorkloadInsightsEventReader(fileSystem), logger)
    {
    }

    /// <summary>
    /// Every constructor chains here, so the null checks below cover each way the service is built.
    /// </summary>
    internal WorkloadInsightsService(
        IFileSystemService fileSystem,
        IWorkloadInsightsEventReader xelReader,
        TeradataWorkloadInsightsEventReader teradataReader,
        RedshiftWorkloadInsightsEventReader redshiftReader,
        ILogger<WorkloadInsightsService> logger)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(xelReader);
        ArgumentNullException.ThrowIfNull(teradataReader);
        ArgumentNullException.ThrowIfNull(redshiftReader);
        ArgumentNullException.ThrowIfNull(logger);
        _fileSystem = fileSystem;
        _xelReader = xelReader;
        _teradataReader = teradataReader;
        _redshiftReader = redshiftReader;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<WorkloadInsightsOutput> Generate(WorkloadInsightsInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        // Validation runs outside the try block, so its own codes (ASM0032, ASM0034) reach the
        // caller rather than being folded into ASM0033.
        var validation = ValidateInputs(input);
        if (!validation.Ok)
        {
            return Result<WorkloadInsightsOutput>.Failure(validation.Error);
        }

        // Tracks the trace currently being read, so an unexpected reader error can name the file.
        string? currentPath = null;
        try
        {
            var warnings = new List<string>();
            // The default arm throws inside the try, so a dialect that passes validation but has
            // no branch here is reported as ASM0033 with an unknown path.
            var result = input.SourceDialect switch
            {
                SourceDialect.SqlServer => BuildSqlServer(input.InputPaths, path => currentPath = path),
                SourceDialect.Teradata => BuildTeradata(input.InputPaths, path => currentPath = path, warnings.Add),
                SourceDialect.Redshift => BuildRedshift(input.InputPaths, path => currentPath = path, warnings.Add),
                _ => throw new InvalidOperationException($"Unsupported workload insights dialect: {input.SourceDialect}."),
            };

            // Writing is inside the try, so a write failure also yields ASM0033, and its message
            // then names the last input file rather than the output path.
            var outputPath = WriteOutputJson(input.ProjectRoot, input.GeneratedAtUtc, result);

            // The logged request count is the first KPI keyed user_executions or total_requests,
            // or 0 when neither is present.
            _logger.LogInformation(
                "Workload insights written to {Path}: {Requests} requests, {Databases} databases.",
                outputPath, result.Kpis.FirstOrDefault(kpi => kpi.Key is "user_executions" or "total_requests")?.Value ?? 0, result.Summary.Databases.Count);

            return Result<WorkloadInsightsOutput>.Success(new WorkloadInsightsOutput
            {
                OutputPath = outputPath,
                Warnings = warnings,
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Workload insights generation failed.");
            // The path is still null if the failure happened before any reader started, hence the
            // "(unknown)" fallback.
            return Result<WorkloadInsightsOutput>.Failure(
                "ASM0033",
                $"Workload insights input '{currentPath ?? "(unknown)"}' could not be read: {ex.Message}");
        }
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned, so an empty project root is
    /// reported before an unsupported dialect.
    /// </summary>
    private Result ValidateInputs(WorkloadInsightsInput input)
    {
        if (string.IsNullOrWhiteSpace(input.ProjectRoot))
        {
            return Result.Failure("ASM0032", "Project root must not be empty.");
        }

        if (!_fileSystem.DirectoryExists(input.ProjectRoot))
        {
            return Result.Failure("ASM0032", $"Project root '{input.ProjectRoot}' does not exist.");
        }

        if (!DatabaseCapabilities.WorkloadInsightsDialects.Contains(input.SourceDialect))
        {
            return Result.Failure("ASM0034",
                $"Workload insights is not available for '{input.SourceDialect}'. " +
                $"Supported: {DatabaseCapabilities.WorkloadInsightsDialectsDisplayString}.");
        }

        // Covers both a null list and an empty one.
        if (input.InputPaths == null || input.InputPaths.Count == 0)
        {
            return Result.Failure("ASM0032",
                "Pass --input <file> with at least one SQL Server .xel, Teradata .csv, or .csv extract from SYS_QUERY_HISTORY.");
        }

        // Existence is checked before the extension. For SQL Server, the input ["a.xel", "b.csv"]
        // passes on a.xel and then fails on b.csv.
        foreach (var path in input.InputPaths)
        {
            if (string.IsNullOrWhiteSpace(path) || !_fileSystem.FileExists(path))
            {
                return Result.Failure("ASM0032",
                    $"Input file '{path}' does not exist. Check the path given to --input.");
            }

            // The extension match ignores case, so "TRACE.XEL" is accepted.
            if (input.SourceDialect == SourceDialect.SqlServer && !path.EndsWith(".xel", StringComparison.OrdinalIgnoreCase))
            {
                return Result.Failure("ASM0032",
                    $"SQL Server workload insights requires Extended Events .xel input; '{path}' is not an .xel file.");
            }

            if (input.SourceDialect == SourceDialect.Teradata && !IsTeradataInput(path))
            {
                return Result.Failure("ASM0032",
                    $"Teradata workload insights requires a .csv file; '{path}' has the wrong file type.");
            }

            if (input.SourceDialect == SourceDialect.Redshift && !IsCsvInput(path))
            {
                return Result.Failure("ASM0032",
                    $"Redshift workload insights requires a .csv extract from SYS_QUERY_HISTORY; '{path}' has the wrong file type.");
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// One aggregator spans all paths, so events from several .xel files merge into a single
    /// result.
    /// </summary>
    private WorkloadInsightsResult BuildSqlServer(IEnumerable<string> paths, Action<string> started)
    {
        var aggregator = new WorkloadInsightsAggregator();
        foreach (var path in paths)
        {
            // The path is reported before reading starts, so an exception thrown mid-file is
            // attributed to this file.
            started(path);
            _xelReader.Read(path, aggregator.Add);
        }

        return aggregator.Build();
    }

    /// <summary>
    /// Works like the SQL Server build, but also forwards the warning callback so unreadable rows
    /// can be reported without failing the pass.
    /// </summary>
    private WorkloadInsightsResult BuildTeradata(IEnumerable<string> paths, Action<string> started, Action<string> warn)
    {
        var aggregator = new TeradataWorkloadInsightsAggregator();
        foreach (var path in paths)
        {
            started(path);
            _teradataReader.Read(path, aggregator.Add, warn);
        }

        return aggregator.Build();
    }

    private WorkloadInsightsResult BuildRedshift(IEnumerable<string> paths, Action<string> started, Action<string> warn)
    {
        var aggregator = new RedshiftWorkloadInsightsAggregator();
        foreach (var path in paths)
        {
            started(path);
            _redshiftReader.Read(path, aggregator.Add, warn);
        }

        return aggregator.Build();
    }

    /// <summary>
    /// Teradata accepts exactly the same inputs as Redshift: any path ending in .csv, in any letter
    /// case.
    /// </summary>
    private static bool IsTeradataInput(string path)
    {
        return IsCsvInput(path);
    }

    private static bool IsCsvInput(string path)
    {
        return path.EndsWith(".csv", StringComparison.OrdinalIgnoreCase);
    }

    private string WriteOutputJson(string projectRoot, DateTime generatedAtUtc, WorkloadInsightsResult result)
    {
        // The directory is created on demand, so the first run on a project does not fail on a
        // missing folder.
        var directory = ProjectPaths.GetWorkloadInsightsAssessmentDirectory(projectRoot);
        if (!_fileSystem.DirectoryExists(directory))
        {
            _fileSystem.CreateDirectory(directory);
        }

        // The invariant culture and 24-hour HH give a stable name of eight digits, an underscore
        // and six digits. Two runs stamped with the same second produce the same path.
        var fileName = $"workload-insights-{generatedAtUtc.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture)}.json";
        var path = Path.Combine(directory, fileName);
        // The shared options control the key naming and null handling of the written JSON.
        _fileSystem.WriteAllText(path, JsonSerializer.Serialize(result, WorkloadInsightsJsonOptions.Instance));
        return path;
    }
}
