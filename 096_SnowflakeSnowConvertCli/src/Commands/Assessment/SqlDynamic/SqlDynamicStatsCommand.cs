/*
 * Loads a dynamic SQL analysis from the JSON file named in the settings, computes aggregate
 * statistics from it through the analysis service, and passes them to the injected writer. No
 * project is needed. A load error or a statistics error ends the command with that error before
 * anything is written. The analysis is only read, and nothing is saved back to the file.
 */
using System.ComponentModel;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Assessment.Services.SqlDynamic;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;
using Result = Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Command that computes aggregate statistics for the dynamic SQL analysis.
/// </summary>
[Description("Compute aggregate statistics by status and category")]
public sealed class SqlDynamicStatsCommand : AssessmentCommandBase<SqlDynamicStatsSettings>
{
    private readonly IDynamicSqlAnalysisService _service;
    private readonly ISimpleResultWriter<DynamicSqlAnalysisStats> _writer;

    protected override string CommandName => "stats";
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;

    public SqlDynamicStatsCommand(
        CommandDependencies dependencies,
        IDynamicSqlAnalysisService service,
        ISimpleResultWriter<DynamicSqlAnalysisStats> writer)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SqlDynamicStatsSettings settings,
        CancellationToken cancellationToken)
    {
        // Returning here means ComputeStats is never called without a loaded analysis.
        if (!_service.Load(settings.JsonFile).TryRead(out var analysis, out var loadError))
        {
            return Result.Failure(loadError);
        }

        // The statistics step can fail on its own, so its error is surfaced separately from a load
        // error.
        if (!_service.ComputeStats(analysis).TryRead(out var stats, out var statsError))
        {
            return Result.Failure(statsError);
        }

        // How the statistics are rendered is left to the injected writer.
        _writer.WriteResults(stats);

        return Result.Success();
    }
}
