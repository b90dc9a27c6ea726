using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Resolves the project root every waves command works from, and treats a
/// missing project as a failure.
/// </summary>
internal static class WavesCommandRoot
{
    /// <summary>
    /// Returns the project root, or a failure naming the problem.
    /// </summary>
    public static Result<string> Require(string? projectRoot)
    {
        // Null, empty and whitespace-only roots all fail with ASM0011. Any other string is
        // returned as given, with no check that the directory exists.
        if (!string.IsNullOrWhiteSpace(projectRoot)) return Result<string>.Success(projectRoot);
        return Result<string>.Failure("ASM0011", "A project directory is required.");
    }
}
