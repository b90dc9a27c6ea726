/*
 * Runs the main waves analysis. The partition options are copied from the settings into a
 * WavesAnalysisInput, a start banner is printed, and the input goes to the analysis service, which
 * returns the output directory it wrote. There is no JSON branch: success and the directory are
 * reported on the console only.
 */
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Models.Waves;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Implements the <c>scai assessment waves</c> analysis command.
/// </summary>
public sealed class WavesCommand : AssessmentCommandBase<WavesSettings>
{
    private readonly IWavesAnalysisService _service;

    /// <inheritdoc />
    protected override string CommandName => "waves";

    /// <inheritdoc />
    protected override bool RequiresProject => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.MetadataPreferred;

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool HandleOfflineMode() => true;

    /// <summary>
    /// Creates the command with its resolved dependencies and analysis service.
    /// </summary>
    public WavesCommand(CommandDependencies dependencies, IWavesAnalysisService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesSettings settings,
        CancellationToken cancellationToken)
    {
        // ProjectRoot goes in as is, without WavesCommandRoot.Require, so a blank root is left to
        // the service rather than failing with ASM0011 here. The --no-category-waves flag is
        // inverted into CategoryWavesEnabled.
        var input = new WavesAnalysisInput
        {
            ProjectRoot = ProjectRoot,
            Options = new WavesPartitionOptions
            {
                MinSize = settings.MinSize,
                MaxSize = settings.MaxSize,
                PrioritizePatterns = settings.PrioritizePatterns,
                CategoryWavesEnabled = !settings.NoCategoryWaves,
            },
            GeneratedAtUtc = DateTime.UtcNow,
        };

        // The banner prints before Run, so it appears even when the analysis then fails.
        Console.MarkupLine(ConsoleFormatters.Bold("Starting waves analysis..."));
        Console.Spacing();

        // A failure returns straight away, skipping the output and success lines.
        if (!_service.Run(input).TryRead(out var outputDirectory, out var error)) return Task.FromResult(Result.Failure(error));

        Console.DimLine($"Output: {outputDirectory}");
        Console.Success("Analysis complete!");

        return Task.FromResult(Result.Success());
    }
}
