namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// <summary>
/// TEMPORARY, until the test coverage part (029_SnowflakeSnowConvertTestingCover, waiting for the
/// Snowflake script parser) builds: the coverage artifact coordinator
/// (<see cref="ICoverageArtifactCoordinator"/>, implemented by CoverageArtifactCoordinator.cs, kept
/// out of the build with it). Both calls fail with this message; CodeWorkflowService turns the
/// failure of SaveBaselines into the warning "Coverage baselines were not saved: ..." and the
/// conversion goes on. Delete this file and register CoverageArtifactCoordinator when 029 builds.
/// </summary>
internal sealed class CoverageArtifactsNotBuilt : ICoverageArtifactCoordinator
{
    private const string NotBuilt = "test coverage is not part of this build";

    public IReadOnlyList<string> SaveBaselines(string projectRoot, string filter) =>
        throw new NotSupportedException(NotBuilt);

    public CoveragePreparation Prepare(string projectRoot, string filter, bool includeDependencies, string executionContext) =>
        throw new NotSupportedException(NotBuilt);
}
