namespace Snowflake.SnowConvert.Cli.Infrastructure;

/// <summary>
/// Loads a `.env` file from a directory into the process environment. `.env` sits BELOW
/// real environment variables: a variable already present in the process environment always wins.
/// </summary>
internal static class EnvFileLoader
{
    public const string EnvFileName = ".env";

    /// <summary>
    /// Returns NotFound without touching the environment when the directory holds no `.env` file.
    /// </summary>
    public static EnvFileLoadResult LoadFromDirectory(string directory)
    {
        var candidate = Path.Combine(directory, EnvFileName);
        if (!File.Exists(candidate))
        {
            return EnvFileLoadResult.NotFound;
        }

        try
        {
            var loadOptions = new DotNetEnv.LoadOptions(
                setEnvVars: true, // push `.env` entries into the process environment
                clobberExistingVars: false, // real env vars always win
                onlyExactPath: true); // don't look in parent/child directories
            // Keys for variables already in the environment may still be listed in the result,
            // though their values stay unchanged because clobbering is off.
            var loaded = DotNetEnv.Env.Load(candidate, loadOptions);
            return EnvFileLoadResult.Loaded(loaded.Select(pair => pair.Key).ToList());
        }
        catch (Exception ex)
        {
            // Only the exception type name is kept, so a parse failure does not carry file
            // contents into the result.
            return EnvFileLoadResult.Failed(ex.GetType().Name);
        }
    }
}

internal sealed record EnvFileLoadResult
{
    private EnvFileLoadResult(
        bool fileFound,
        IReadOnlyList<string> keys,
        string? failureReason)
    {
        FileFound = fileFound;
        Keys = keys;
        FailureReason = failureReason;
    }

    public bool FileFound { get; }

    public IReadOnlyList<string> Keys { get; }

    public string? FailureReason { get; }

    public static readonly EnvFileLoadResult NotFound =
        new(false, Array.Empty<string>(), null);

    public static EnvFileLoadResult Loaded(IReadOnlyList<string> keys) =>
        new(true, keys, null);

    /// <summary>
    /// A failed load still counts as a found file; only FailureReason tells it apart from a load
    /// with no keys.
    /// </summary>
    public static EnvFileLoadResult Failed(string reason) =>
        new(true, Array.Empty<string>(), reason);
}
