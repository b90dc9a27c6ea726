/*
 * Assembles the input for a CSnakes data-validation run: it loads the source and target
 * credentials, maps each onto the shared connection models, and wraps them with the config file
 * path and output directory. Every step returns a Result, and the first failure is returned at
 * once with its Error unchanged, so later steps never run.
 */
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;

public class CSnakesDataValidationInputBuilder : CSnakesInputBuilderBase
{
    public CSnakesDataValidationInputBuilder(ICredentialsManager credentialsManager)
        : base(credentialsManager, "data validation")
    {
    }

    /// <summary>
    /// The source is loaded and mapped before the target. If both credentials are bad, only the
    /// source error is reported.
    /// </summary>
    public virtual async Task<Result<CSnakesDataValidationInput>> BuildInputAsync(
        string configFilePath,
        DataValidationOptions options)
    {
        // 1. Load both credentials (dialect-distinct).
        var sourceProvider = await LoadSourceAsync(options.SourceCredentialsId);
        if (!sourceProvider.Ok) return Result<CSnakesDataValidationInput>.Failure(sourceProvider.Error);

        var targetProvider = await LoadTargetAsync(options.TargetCredentialsId);
        if (!targetProvider.Ok) return Result<CSnakesDataValidationInput>.Failure(targetProvider.Error);

        // 2. Adapt each dialect-distinct connection onto the dialect-agnostic CSnakes models.
        var sourceMapResult = await MapSourceAsync(sourceProvider.Data);
        if (!sourceMapResult.Ok) return Result<CSnakesDataValidationInput>.Failure(sourceMapResult.Error);

        // Target: the comparison database is the per-run target database override.
        var targetMapResult = MapTarget(targetProvider.Data, options.TargetDatabase);
        if (!targetMapResult.Ok) return Result<CSnakesDataValidationInput>.Failure(targetMapResult.Error);

        return Result<CSnakesDataValidationInput>.Success(new CSnakesDataValidationInput
        {
            Source = sourceMapResult.Data,
            Target = targetMapResult.Data,
            Config = new ValidationConfig
            {
                ConfigFilePath = configFilePath,
                OutputDirectory = options.OutputPath
            }
        });
    }

    /// <summary>
    /// Overrides the base support check for source connections by delegating to
    /// RequireCSnakesSupported. That Result decides whether the mapped source can be used.
    /// </summary>
    protected override Result<SourceConnection> RequireSupportedSource(SourceConnection source) =>
        source.RequireCSnakesSupported();

}
