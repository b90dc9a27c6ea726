using System.IO;
using Snowflake.SnowConvert.Testing.Seed.Languages;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Resolves seed file paths from a code unit test's artifacts path.
/// </summary>
internal static class TestArtifactPathResolver
{
    /// <summary>
    /// Checks whether the code unit test has a non-empty artifacts path.
    /// </summary>
    public static bool HasArtifactsPath(ICodeUnitTest codeUnit) => !string.IsNullOrEmpty(codeUnit.ArtifactsPath);

    /// <summary>
    /// Gets the seed file path for a code unit test.
    /// Returns <c>{projectRoot}/{ArtifactsPath}/test/{UnquotedScopeName}.yml</c>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when the code unit has no artifacts path.</exception>
    public static string GetTestFilePath(ICodeUnitTest codeUnit, string projectRoot) =>
        HasArtifactsPath(codeUnit)
            ? Path.Combine(
                projectRoot,
                codeUnit.ArtifactsPath,
                "test",
                $"{SqlLanguageServiceFactory.StripIdentifierQuotes(codeUnit.ScopeName)}.yml"
            )
            : throw new InvalidOperationException(
                $"Code unit '{codeUnit.ScopeName}' has no artifacts path in the CUR. "
                    + "Ensure the CUR registry is present and up to date before running 'scai test seed'."
            );

    /// <summary>
    /// Derives the seed report path from the seed file path by replacing the extension.
    /// E.g., <c>Objects/test/MY_PROC.yml</c> → <c>Objects/test/MY_PROC.seed.json</c>.
    /// </summary>
    public static string GetSeedReportPath(string testFilePath) =>
        Path.ChangeExtension(testFilePath, ".seed.json");
}
