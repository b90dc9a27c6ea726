/*
 * Lists the code units of one source file from a saved analysis. The file is taken from
 * --filename, or from the code unit of the occurrence given by --id, which overrides --filename.
 * Matching units are found by comparing file names without regard to case, then handed to the file
 * view along with the --include-code flag. A file with no matching units prints a warning but
 * still succeeds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Command that lists all occurrences grouped by file.
/// </summary>
[Description("List occurrences grouped by source file")]
public sealed class SqlDynamicShowFileCommand : AssessmentCommandBase<SqlDynamicShowFileSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<SqlDynamicFileView> _writer;

    public SqlDynamicShowFileCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<SqlDynamicFileView> writer)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    }

    protected override string CommandName => "show-file";

    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicShowFileSettings settings,
        CancellationToken cancellationToken)
    {
        var loadResult = _service.Load(settings.JsonFile);
        if (!loadResult.Ok)
        {
            return Result.Failure(loadResult.Error!);
        }

        var targetFilename = settings.Filename;
        // When --id is present it replaces any --filename value.
        if (settings.Id.HasValue)
        {
            var occurrenceResult = _service.GetOccurrence(loadResult.Data!, settings.Id.Value);
            if (!occurrenceResult.Ok)
            {
                return Result.Failure(occurrenceResult.Error!);
            }

            targetFilename = occurrenceResult.Data!.CodeUnit.FileName;
        }

        // Reached when neither option gives a usable name; a name made only of whitespace counts
        // as missing.
        if (string.IsNullOrWhiteSpace(targetFilename))
        {
            return Result.Failure("ASM0006", ("message", "Provide --id or --filename"));
        }

        // Compares whole names ignoring case, so "a.SQL" matches "a.sql", but "src/a.sql" does not
        // match "a.sql".
        var codeUnitsInFile = loadResult.Data!.CodeUnits.Values
            .Where(cu => cu.FileName.Equals(targetFilename, StringComparison.OrdinalIgnoreCase))
            .ToList();

        // Zero matches is not an error: the command warns and returns success.
        if (codeUnitsInFile.Count == 0)
        {
            Console.Warning($"No code units found for file: {targetFilename}");
            return Result.Success();
        }

        _writer.WriteResults(new SqlDynamicFileView(
            targetFilename,
            codeUnitsInFile,
            settings.IncludeCode));

        return Result.Success();
    }
}
