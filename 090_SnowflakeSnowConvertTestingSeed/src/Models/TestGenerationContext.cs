using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Context object holding state during test generation.
/// </summary>
internal sealed class TestGenerationContext
{
    /// <summary>Path of the capture event log, written alongside the failure artifact.
    /// Required for seed step IDs; validate parses them from the failure log.</summary>
    public string? ExecutionLogFilePath { get; init; }

    /// <summary>
    /// Produces the language-bound services the pipeline is parameterized on — the adapter-matched
    /// SQL fixture compiler and code-unit selection strategy. Constructed by the composition root with
    /// SnowConvert's runtime values; this namespace stays interface-only.
    /// </summary>
    public required ILanguageServiceFactory LanguageServiceFactory { get; init; }

    /// <summary>CSV query settings derived from <see cref="SeedOptions"/>.</summary>
    public CsvQueryConfiguration? CsvQueryConfiguration { get; init; }

    /// <summary>The seed options the context was created from.</summary>
    public required SeedOptions SeedOptions { get; init; }

    /// <summary>
    /// Create a context from seed options and a language service factory — the composition root's
    /// single seam for producing the generation context.
    /// </summary>
    public static TestGenerationContext Create(SeedOptions options, ILanguageServiceFactory languageServiceFactory)
    {
        // SeedOptions and LanguageServiceFactory are required members, so this initializer has to
        // set both or it will not compile.
        return new TestGenerationContext
        {
            ExecutionLogFilePath = options.ExecutionLogFilePath,
            LanguageServiceFactory = languageServiceFactory,
            // CsvQueryConfiguration is a derived view over SeedOptions (pure function of the 4
            // CSV fields), not a storage-level sub-config. This makes the derivation a compile-time
            // relationship instead of a structural convention.
            SeedOptions = options,
            CsvQueryConfiguration = Models.CsvQueryConfiguration.FromSeedOptions(options)
        };
    }
}
