/*
 * Runs the generate step. It resolves whether input comes from a project directory or a CSV
 * reports directory, and it insists on a source directory when no project directory is given. It
 * then picks an output JSON path and asks the analysis service to generate the analysis and save
 * it. Each stage returns a Result, and the first failure ends the run. Nothing is saved when
 * generation fails, and the summary is printed only after the save succeeds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Command to generate dynamic SQL analysis from code unit registry or CSV files.
/// </summary>
[Description("Generate dynamic SQL analysis from registry or CSV data")]
public sealed class SqlDynamicGenerateCommand : AssessmentCommandBase<SqlDynamicGenerateSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<DynamicSqlAnalysisResult> _writer;
    /// <summary>
    /// Resolves and validates project/source generation inputs.
    /// </summary>
    private readonly IProjectFormatResolver _formatResolver;
    /// <summary>
    /// Used only for the existence checks that decide whether the output path is a directory or a
    /// file.
    /// </summary>
    private readonly IFileSystemService _fileSystemService;

    public SqlDynamicGenerateCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<DynamicSqlAnalysisResult> writer,
        IProjectFormatResolver formatResolver,
        IFileSystemService fileSystemService)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        _formatResolver = formatResolver ?? throw new ArgumentNullException(nameof(formatResolver));
        _fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
    }

    protected override string CommandName => "generate";

    /// <summary>
    /// No project is needed, because input can come from --csv-dir alone.
    /// </summary>
    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicGenerateSettings settings,
        CancellationToken cancellationToken)
    {
        // The resolver gets both paths. Its error is returned as is; on success its Data carries
        // the detected format that generation uses.
        var formatResult = _formatResolver.Resolve(settings.ProjectDirectory, settings.CsvDirectory);
        if (!formatResult.Ok)
        {
            return Task.FromResult(Result.Failure(formatResult.Error!));
        }

        // When CSV is used for the project, the source code path cannot come from the project — it must be specified explicitly via --source-dir.
        if (string.IsNullOrWhiteSpace(settings.ProjectDirectory) &&
            string.IsNullOrWhiteSpace(settings.SourceDirectory))
        {
            return Task.FromResult(Result.Failure("ASM0006",
                ("message", "--source-dir is required when using --csv-dir")));
        }

        // The output path is worked out only after both input checks pass.
        var outputPath = DetermineOutputPath(settings);

        return Task.FromResult(ExecuteAnalysis(formatResult.Data!,
            settings.SourceDirectory,
            outputPath));
    }

    private string DetermineOutputPath(SqlDynamicGenerateSettings settings)
    {
        // Uses local time to the second, so 14:03:05 gives a name ending in _140305.json. Two runs
        // within the same second get the same default name.
        var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        var fileName = $"dynamic_sql_analysis_{timestamp}.json";
        // With no --output, the file is placed in the current working directory.
        var outputPath = settings.OutputFile ?? Path.Combine(
            Environment.CurrentDirectory,
            fileName);

        // Treat an existing directory path — or a path with no extension that doesn't resolve
        // to an existing file — as a directory target and append the default file name.
        if (_fileSystemService.DirectoryExists(outputPath) ||
            (!Path.HasExtension(outputPath) && !_fileSystemService.FileExists(outputPath)))
        {
            // Example: "-o reports" with no such file becomes
            // reports/dynamic_sql_analysis_<timestamp>.json, while "-o out.json" is kept as given.
            outputPath = Path.Combine(outputPath, fileName);
        }

        return outputPath;
    }

    private Result ExecuteAnalysis(
        DetectedProjectFormat input,
        string? sourceDirectory,
        string outputFile)
    {
        Console.MarkupLine(ConsoleFormatters.Bold("Generating dynamic SQL analysis..."));
        Console.Spacing();

        // sourceDirectory may be null here when a project directory was supplied.
        var result = _service.Generate(input, sourceDirectory);
        if (!result.Ok)
        {
            return Result.Failure(result.Error!);
        }

        // Saving comes before any result output, so the output path and results are shown only for
        // a file that was written.
        var saveResult = _service.Save(result.Data!, outputFile);
        if (!saveResult.Ok)
        {
            return Result.Failure(saveResult.Error!);
        }

        Console.DimLine("Output: " + outputFile);
        // The results shown are the in-memory analysis, not a re-read of the saved file.
        _writer.WriteResults(result.Data!);
        Console.Success("Done.");

        return Result.Success();
    }
}
