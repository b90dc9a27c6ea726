/*
 * Saves coverage baselines for a filtered scope and prepares coverage runs.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

public interface ICoverageArtifactCoordinator
{
    IReadOnlyList<string> SaveBaselines(string projectRoot, string filter);

    CoveragePreparation Prepare(string projectRoot, string filter, bool includeDependencies, string executionContext);
}
