/*
 * Changes the review fields of one occurrence in a dynamic SQL analysis JSON file and writes the
 * file back. The steps run in a fixed order: check that an ID was given, load the file, apply an
 * update built from the options, save to the same path, then read the occurrence back and print
 * it. Any failure up to and including the save ends the command with that result. A failed
 * read-back is ignored, and the success message still prints.
 */
using System.ComponentModel;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;
using Result = Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Command that modifies review fields on a single occurrence and persists the change.
/// </summary>
[Description("Update occurrence details in the analysis")]
public sealed class SqlDynamicUpdateCommand : AssessmentCommandBase<SqlDynamicUpdateSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<SqlDynamicOccurrenceView> _writer;

    protected override string CommandName => "update";
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;

    public SqlDynamicUpdateCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<SqlDynamicOccurrenceView> writer)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicUpdateSettings settings,
        CancellationToken cancellationToken)
    {
        // Checked before loading, so a missing --id fails with code ASM0006 without reading the
        // file.
        if (settings.Id is null)
        {
            return Result.Failure("ASM0006", ("message", "--id is required"));
        }

        if (!_service.Load(settings.JsonFile).TryRead(out var analysis, out var loadError))
        {
            return Result.Failure(loadError);
        }

        // Each option is copied as given, so options left out are passed on as null.
        var update = new DynamicSqlOccurrenceUpdate
        {
            Line = settings.Line,
            Status = settings.Status,
            Category = settings.Category,
            Complexity = settings.Complexity,
            Notes = settings.Notes,
            GeneratedSql = settings.GeneratedSql,
            SqlClassification = settings.SqlClassification,
        };

        if (!_service
            .UpdateOccurrence(analysis, settings.Id.Value, update)
            .TryRead(out var updatedAnalysis, out var updateError))
        {
            return Result.Failure(updateError);
        }

        // Saved to the same path the analysis was loaded from.
        var saveResult = _service.Save(updatedAnalysis, settings.JsonFile);

        // A failed save is returned unchanged, so its own error reaches the caller.
        if (!saveResult.Ok)
        {
            return saveResult;
        }

        // The occurrence is read back from the updated analysis, so the printed view shows the new
        // values. Its error is discarded, and then nothing is written.
        if (_service
            .GetOccurrence(updatedAnalysis, settings.Id.Value)
            .TryRead(out var pair, out _))
        {
            _writer.WriteResults(new SqlDynamicOccurrenceView(pair.Occurrence, pair.CodeUnit));
        }

        Console.Success("Done. Record updated and saved.");

        return Result.Success();
    }
}
