/*
 * Shows a single occurrence. It requires --id, loads the analysis JSON, asks the service for the
 * occurrence with that id together with its code unit, and writes both through the view writer.
 * The id check comes before loading, so a missing option fails without reading the file. Errors
 * from loading and lookup are passed through unchanged.
 */
using System;
using System.ComponentModel;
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
/// Command that displays detailed information about a specific occurrence.
/// </summary>
[Description("Display individual occurrence details")]
public sealed class SqlDynamicShowCommand : AssessmentCommandBase<SqlDynamicShowSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<SqlDynamicOccurrenceView> _writer;

    public SqlDynamicShowCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<SqlDynamicOccurrenceView> writer)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    }

    protected override string CommandName => "show";

    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicShowSettings settings,
        CancellationToken cancellationToken)
    {
        // Id is nullable in the settings, so the requirement is enforced here and not by the
        // parser.
        if (!settings.Id.HasValue)
        {
            return Result.Failure("ASM0006", ("message", "--id is required"));
        }

        var loadResult = _service.Load(settings.JsonFile);
        if (!loadResult.Ok)
        {
            return Result.Failure(loadResult.Error!);
        }

        var occurrenceResult = _service.GetOccurrence(loadResult.Data!, settings.Id.Value);
        if (!occurrenceResult.Ok)
        {
            return Result.Failure(occurrenceResult.Error!);
        }

        // The occurrence and its code unit are passed together so the view can show the occurrence
        // in the context of its unit.
        _writer.WriteResults(new SqlDynamicOccurrenceView(occurrenceResult.Data!.Occurrence,
            occurrenceResult.Data.CodeUnit));
        return Result.Success();
    }
}
