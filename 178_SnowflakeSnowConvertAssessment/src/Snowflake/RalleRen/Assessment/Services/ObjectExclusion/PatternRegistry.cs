namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

using System.Text.RegularExpressions;

/// <summary>
///     Immutable record representing a single pattern definition.
/// </summary>
public sealed record PatternDefinition
{
    /// <summary>
    ///     The regex pattern string to match against object names.
    /// </summary>
    public required string Regex { get; init; }

    /// <summary>
    ///     The human-readable display name shown to users for this pattern.
    /// </summary>
    public required string DisplayName { get; init; }

    /// <summary>
    ///     The category this pattern belongs to.
    /// </summary>
    public required PatternCategory Category { get; init; }

    /// <summary>
    ///     Priority for matching. Higher values are matched first.
    ///     Default is 500.
    /// </summary>
    public int Priority { get; init; } = 500;

    /// <summary>
    ///     Indicates whether this pattern should be used as an exclusion pattern.
    /// </summary>
    public bool IsExclusionPattern { get; init; }

    /// <summary>
    ///     Indicates whether this pattern is a version suffix pattern for multi-pass stripping.
    ///     Version suffix patterns are used in multi-pass mode to peel off version suffixes.
    /// </summary>
    public bool IsVersionSuffix { get; init; }

    /// <summary>
    ///     Indicates whether this pattern is a prefix pattern.
    ///     Prefix patterns should be matched against the beginning of object names.
    /// </summary>
    public bool IsPrefix { get; init; }
}

/// <summary>
///     Central registry for pattern definitions used in SQL object assessment.
///     Follows the "registry-as-truth" pattern where all pattern data lives in code.
/// </summary>
public sealed class PatternRegistry
{
    /// <summary>
    ///     Regex compilation options for high-performance database scanning.
    ///     Caches regex patterns and compiles to IL for faster execution.
    /// </summary>
    private static readonly RegexOptions CompileOptions =
        RegexOptions.IgnoreCase
        | RegexOptions.Compiled
        | RegexOptions.CultureInvariant;

    /// <summary>
    ///     All pattern definitions organized by category.
    /// </summary>
    private static readonly PatternDefinition[] AllPatterns =
    [
        // Temp/Staging patterns
        new() { Regex = "^#", DisplayName = "temp table", Category = PatternCategory.TempStaging },
        new()
        {
            Regex = "^##",
            DisplayName = "global temp",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^tmp_",
            DisplayName = "tmp prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^temp_",
            DisplayName = "temp prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^staging_",
            DisplayName = "staging prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^stg_",
            DisplayName = "stg prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^work_",
            DisplayName = "work prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^wrk_",
            DisplayName = "wrk prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "^t_",
            DisplayName = "t_ prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_tmp$",
            DisplayName = "tmp suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_temp$",
            DisplayName = "temp suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_staging$",
            DisplayName = "staging suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_stg$",
            DisplayName = "stg suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_work$",
            DisplayName = "work suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_wrk$",
            DisplayName = "wrk suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "\\bstaging\\b",
            DisplayName = "staging",
            Category = PatternCategory.TempStaging
        },
        new() { Regex = "\\bstg\\b", DisplayName = "stg", Category = PatternCategory.TempStaging },
        new()
        {
            Regex = "\\bscratch\\b",
            DisplayName = "scratch",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "\\binterim\\b",
            DisplayName = "interim",
            Category = PatternCategory.TempStaging
        },
        // Landing patterns (medium confidence)
        new()
        {
            Regex = "^landing_",
            DisplayName = "landing prefix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_landing_",
            DisplayName = "landing",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "_landing$",
            DisplayName = "landing suffix",
            Category = PatternCategory.TempStaging
        },
        new()
        {
            Regex = "\\blanding\\b",
            DisplayName = "landing",
            Category = PatternCategory.TempStaging
        },
        // Explicit schema patterns (exact match only, high confidence)
        new() { Regex = "^STAGING$", DisplayName = "schema: staging", Category = PatternCategory.TempStaging },
        new() { Regex = "^STG$", DisplayName = "schema: stg", Category = PatternCategory.TempStaging },
        new() { Regex = "^TEMP$", DisplayName = "schema: temp", Category = PatternCategory.TempStaging },
        new() { Regex = "^TMP$", DisplayName = "schema: tmp", Category = PatternCategory.TempStaging },
        new() { Regex = "^WORK$", DisplayName = "schema: work", Category = PatternCategory.TempStaging },
        new() { Regex = "^WRK$", DisplayName = "schema: wrk", Category = PatternCategory.TempStaging },
        new() { Regex = "^SCRATCH$", DisplayName = "schema: scratch", Category = PatternCategory.TempStaging },
        new() { Regex = "^INTERIM$", DisplayName = "schema: interim", Category = PatternCategory.TempStaging },
        new() { Regex = "^LANDING$", DisplayName = "schema: landing", Category = PatternCategory.TempStaging },
        // Deprecated/Legacy patterns
        new()
        {
            Regex = "_deprecated$",
            DisplayName = "deprecated",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 1000,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_obsolete$",
            DisplayName = "obsolete",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 1000,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_old$",
            DisplayName = "old suffix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_bak$",
            DisplayName = "bak suffix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_backup$",
            DisplayName = "backup suffix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_archive$",
            DisplayName = "archive",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_archived$",
            DisplayName = "archived",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },

        // Version suffix patterns
        new()
        {
            Regex = "_v\\d+$",
            DisplayName = "versioned",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 100,
            IsVersionSuffix = true,
        },

        // Dated backup patterns
        new()
        {
            Regex = "_bak_\\d{6,8}$",
            DisplayName = "dated backup",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 200,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_old_\\d{6,8}$",
            DisplayName = "dated old",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 200,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_old_\\d{4}$",
            DisplayName = "dated old",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 200,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_backup_\\d{6,8}$",
            DisplayName = "dated backup",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 200,
            IsVersionSuffix = true,
        },

        // Non-suffix patterns
        new()
        {
            Regex = "_bak_",
            DisplayName = "bak",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },
        new()
        {
            Regex = "original.*bak",
            DisplayName = "original backup",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },
        new()
        {
            Regex = "original_slow",
            DisplayName = "original slow",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },

        // Copy patterns
        new()
        {
            Regex = "_copy$",
            DisplayName = "copy",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_copy\\d+$",
            DisplayName = "copy",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsVersionSuffix = true,
        },

        // Word boundary patterns
        new()
        {
            Regex = "\\blegacy\\b",
            DisplayName = "legacy",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },
        new()
        {
            Regex = "\\bold\\b",
            DisplayName = "old",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },
        new()
        {
            Regex = "\\barchive\\b",
            DisplayName = "archive",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
        },

        // Archive/backup prefix patterns
        new()
        {
            Regex = "^old_",
            DisplayName = "old prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^bak_",
            DisplayName = "bak prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^backup_",
            DisplayName = "backup prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^deprecated_",
            DisplayName = "deprecated prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 1000,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^obsolete_",
            DisplayName = "obsolete prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 1000,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^legacy_",
            DisplayName = "legacy prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsPrefix = true,
        },
        new()
        {
            Regex = "^archive_",
            DisplayName = "archive prefix",
            Category = PatternCategory.DeprecatedLegacy,
            Priority = 900,
            IsPrefix = true,
        },
        // Testing patterns (high confidence)
        new()
        {
            Regex = "_test$",
            DisplayName = "test",
            Category = PatternCategory.Testing,
            Priority = 1000,
            IsVersionSuffix = true,
        },
        new()
        {
            Regex = "_test_",
            DisplayName = "test",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^test_",
            DisplayName = "test",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_fake$",
            DisplayName = "fake",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_fake_",
            DisplayName = "fake",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^fake_",
            DisplayName = "fake",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_demo$",
            DisplayName = "demo",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_demo_",
            DisplayName = "demo",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^demo_",
            DisplayName = "demo",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_sample$",
            DisplayName = "sample",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_sample_",
            DisplayName = "sample",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^sample_",
            DisplayName = "sample",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_dummy$",
            DisplayName = "dummy",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_dummy_",
            DisplayName = "dummy",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^dummy_",
            DisplayName = "dummy",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_mock$",
            DisplayName = "mock",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "_mock_",
            DisplayName = "mock",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "^mock_",
            DisplayName = "mock",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "\\btest\\b",
            DisplayName = "test",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "\\bdemo\\b",
            DisplayName = "demo",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "\\bsample\\b",
            DisplayName = "sample",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "\\bdummy\\b",
            DisplayName = "dummy",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        new()
        {
            Regex = "\\bmock\\b",
            DisplayName = "mock",
            Category = PatternCategory.Testing,
            Priority = 1000,
        },
        // Explicit schema patterns (exact match only, high confidence)
        new() { Regex = "^TEST$", DisplayName = "schema: test", Category = PatternCategory.Testing },
        new() { Regex = "^TESTING$", DisplayName = "schema: testing", Category = PatternCategory.Testing },
        new() { Regex = "^QA$", DisplayName = "schema: qa", Category = PatternCategory.Testing },
        new() { Regex = "^DEV$", DisplayName = "schema: dev", Category = PatternCategory.Testing },
        new() { Regex = "^DEVELOPMENT$", DisplayName = "schema: development", Category = PatternCategory.Testing },
        new() { Regex = "^SANDBOX$", DisplayName = "schema: sandbox", Category = PatternCategory.Testing },
        // Version-only suffix (matches tables ending in _v alone)
        new()
        {
            Regex = "_v$",
            DisplayName = "bare version",
            Category = PatternCategory.VersionSuffixOnly,
            Priority = 50,
            IsVersionSuffix = true,
        },
        // Test variant patterns (numeric suffix after _test)
        new()
        {
            Regex = "_test_\\d+$",
            DisplayName = "test variant",
            Category = PatternCategory.VersionSuffixOnly,
            Priority = 1000,
            IsVersionSuffix = true,
        },
        // Exclusion patterns
        new()
        {
            Regex = "^old_to_new",
            DisplayName = "conversion table",
            Category = PatternCategory.DeprecatedExclusion,
            IsExclusionPattern = true,
        },
        new()
        {
            Regex = "^old_to_",
            DisplayName = "conversion prefix",
            Category = PatternCategory.DeprecatedExclusion,
            IsExclusionPattern = true,
        },
        new()
        {
            Regex = "^new_to_old",
            DisplayName = "reverse conversion",
            Category = PatternCategory.DeprecatedExclusion,
            IsExclusionPattern = true,
        },
        new()
        {
            Regex = "legacy_.*_nodes",
            DisplayName = "legacy mapping",
            Category = PatternCategory.DeprecatedExclusion,
            IsExclusionPattern = true,
        },
        new()
        {
            Regex = "legacy_.*_mapping",
            DisplayName = "legacy mapping",
            Category = PatternCategory.DeprecatedExclusion,
            IsExclusionPattern = true,
        },
    ];

    /// <summary>
    ///     Cached compiled regex arrays by category for high-performance scanning.
    ///     Regexes are compiled to IL and cached to avoid repeated compilation overhead.
    /// </summary>
    private readonly Dictionary<PatternCategory, Regex[]> _compiledRegexCache;

    /// <summary>
    ///     Cached pattern strings by category.
    ///     Used for batch processing in scanners.
    /// </summary>
    private readonly Dictionary<PatternCategory, string[]> _patternStringsCache;

    /// <summary>
    ///     Dictionary of pattern definitions by category (O(1) lookup).
    /// </summary>
    private readonly Dictionary<PatternCategory, IReadOnlyList<PatternDefinition>>
        _patternsByCategory;

    /// <summary>
    ///     Cached compiled prefix regex arrays by category.
    ///     Prefix patterns should be matched against the beginning of names.
    /// </summary>
    private readonly Dictionary<PatternCategory, Regex[]> _prefixRegexCache;

    /// <summary>
    ///     Cached compiled non-prefix (suffix/substring) regex arrays by category.
    ///     Used for categories that have both prefix and suffix patterns.
    /// </summary>
    private readonly Dictionary<PatternCategory, Regex[]> _nonPrefixRegexCache;

    /// <summary>
    ///     Cached compiled version suffix regex arrays.
    ///     Used in multi-pass mode to peel off version suffixes before matching.
    /// </summary>
    private readonly Regex[] _versionSuffixRegexes;

    /// <summary>
    ///     Cached version suffix pattern definitions.
    ///     Used to get display names for matched version suffixes.
    /// </summary>
    private readonly IReadOnlyList<PatternDefinition> _versionSuffixDefinitions;

    /// <summary>
    ///     Cached display name lookup by regex string.
    /// </summary>
    private readonly Dictionary<string, string> _displayNameLookup;

    /// <summary>
    ///     Initializes a new instance of the <see cref="PatternRegistry"/> class.
    ///     Pre-compiles all regex patterns for high-performance matching.
    /// </summary>
    public PatternRegistry()
    {
        // Regex strings must be unique across all categories. ToDictionary throws
        // ArgumentException on a duplicate key, so adding a second entry with an existing Regex
        // stops the constructor. Display names may repeat: "dated old" and "landing" each appear
        // twice under different Regex strings. The key comparison is ordinal, so lookups must use
        // the exact casing stored here, even though matching itself ignores case.
        _displayNameLookup = AllPatterns.ToDictionary(
            p => p.Regex,
            p => p.DisplayName,
            StringComparer.Ordinal);

        // Group patterns by category
        var patternsByCategory = AllPatterns
            .GroupBy(p => p.Category)
            .ToDictionary(g => g.Key, g => g.ToList());

        // Every PatternCategory value gets an entry in each of these caches inside the loop below,
        // so later lookups for any defined enum value always succeed.
        _patternsByCategory = new Dictionary<PatternCategory, IReadOnlyList<PatternDefinition>>();
        _compiledRegexCache = new Dictionary<PatternCategory, Regex[]>();
        _patternStringsCache = new Dictionary<PatternCategory, string[]>();
        _prefixRegexCache = new Dictionary<PatternCategory, Regex[]>();
        _nonPrefixRegexCache = new Dictionary<PatternCategory, Regex[]>();

        // Pre-compile regexes for each category
        foreach (PatternCategory category in Enum.GetValues<PatternCategory>())
        {
            // A category with no definitions is mapped to an empty list rather than left out. Its
            // regex, string, prefix and non-prefix arrays then come out empty too, instead of
            // missing.
            IReadOnlyList<PatternDefinition> patterns = patternsByCategory.TryGetValue(
                category,
                out List<PatternDefinition>? p
            )
                ? p
                : [];
            // Definitions keep their declaration order from AllPatterns. Priority is not used to
            // sort them here, so any priority ordering is up to the caller. Because CompileOptions
            // includes IgnoreCase with CultureInvariant, the upper-case schema patterns such as
            // "^STAGING$" also match "staging" and "Staging", and case folding does not depend on
            // the current culture.
            _patternsByCategory[category] = patterns;

            // Compile all regexes for this category
            _compiledRegexCache[category] = patterns
                .Select(p => new Regex(p.Regex, CompileOptions))
                .ToArray();

            // Cache pattern strings
            _patternStringsCache[category] = patterns.Select(p => p.Regex).ToArray();

            // Separate prefix and non-prefix patterns
            _prefixRegexCache[category] = patterns
                .Where(p => p.IsPrefix)
                .Select(p => new Regex(p.Regex, CompileOptions))
                .ToArray();

            // Only definitions with IsPrefix set go into the prefix array, and only
            // DeprecatedLegacy ones set it. Patterns that merely start with "^", such as "^tmp_",
            // "^test_" or "^old_to_", land in the non-prefix array. For TempStaging, Testing and
            // DeprecatedExclusion, the prefix array is always empty. The full, prefix and
            // non-prefix arrays each hold their own Regex instances built from the same strings,
            // so an IsPrefix pattern is compiled twice: once here and once in the full cache.
            _nonPrefixRegexCache[category] = patterns
                .Where(p => !p.IsPrefix)
                .Select(p => new Regex(p.Regex, CompileOptions))
                .ToArray();
        }

        // Pre-compile version suffix patterns for multi-pass stripping
        var versionSuffixDefs = AllPatterns.Where(p => p.IsVersionSuffix).ToList();
        // This set crosses categories: DeprecatedLegacy, Testing ("_test$") and VersionSuffixOnly
        // ("_v$", "_test_\d+$"). It stays in declaration order, not Priority order. For example,
        // "orders_test_3" is matched by "_test_\d+$" (priority 1000). "orders_v" is matched only
        // by "_v$", because "_v\d+$" needs at least one digit. "orders_v12" is matched by "_v\d+$"
        // alone.
        _versionSuffixDefinitions = versionSuffixDefs;
        _versionSuffixRegexes = versionSuffixDefs
            .Select(p => new Regex(p.Regex, CompileOptions))
            .ToArray();
    }

    /// <summary>
    ///     Gets all pattern definitions for a specific category.
    /// </summary>
    /// <param name="category">The pattern category to query.</param>
    /// <returns>A read-only list of pattern definitions for the specified category.</returns>
    public IReadOnlyList<PatternDefinition> GetPatternsByCategory(PatternCategory category)
    {
        // This returns the cached list instance shared by every caller. For any defined category
        // the fallback to an empty list is never taken. It applies only to values cast outside the
        // enum.
        return _patternsByCategory.TryGetValue(category, out IReadOnlyList<PatternDefinition>? p)
            ? p
            : [];
    }

    /// <summary>
    ///     Gets the compiled regex patterns from the registry for a specific category.
    ///     Compiled regexes are cached to avoid repeated compilation overhead.
    /// </summary>
    /// <param name="category">The pattern category.</param>
    /// <returns>An array of compiled regex patterns including IgnoreCase, Compiled, and CultureInvariant options.</returns>
    public Regex[] GetCompiledRegexes(PatternCategory category)
    {
        // The returned array is the cached instance itself, so a caller that writes into it
        // changes what every later caller receives. Entries are in the same order as
        // GetPatternsByCategory, so index i here matches definition i there.
        return _compiledRegexCache.TryGetValue(category, out Regex[]? regexes) ? regexes : [];
    }

    /// <summary>
    ///     Gets the pattern strings from the registry for a specific category.
    /// </summary>
    /// <param name="category">The pattern category.</param>
    /// <returns>An array of pattern strings.</returns>
    public string[] GetPatternStrings(PatternCategory category)
    {
        // This is the cached array, in the same order as GetCompiledRegexes, so pattern string i
        // is the source of regex i. Writing into it affects all callers.
        return _patternStringsCache.TryGetValue(category, out string[]? patterns) ? patterns : [];
    }

    /// <summary>
    ///     Gets the compiled version suffix regex patterns from the registry.
    ///     Used in multi-pass mode to peel off version suffixes before matching.
    /// </summary>
    /// <returns>An array of compiled version suffix regex patterns.</returns>
    public Regex[] GetVersionSuffixRegexes()
    {
        // The same array instance is returned on every call, and its order follows AllPatterns,
        // not Priority. Entry i corresponds to entry i of GetVersionSuffixDefinitions, because
        // both are built from one filtered list.
        return _versionSuffixRegexes;
    }

    /// <summary>
    ///     Gets all version suffix pattern definitions from the registry.
    /// </summary>
    /// <returns>A read-only list of version suffix pattern definitions.</returns>
    public IReadOnlyList<PatternDefinition> GetVersionSuffixDefinitions()
    {
        // This is the list used to build the version suffix regexes, so it lines up
        // index-for-index with GetVersionSuffixRegexes. A display name can be taken from the
        // definition at the index of the regex that matched.
        return _versionSuffixDefinitions;
    }

    /// <summary>
    ///     Gets the compiled prefix regex patterns from the registry for a specific category.
    ///     These patterns should only match at the beginning of names.
    /// </summary>
    /// <param name="category">The pattern category.</param>
    /// <returns>An array of compiled prefix regex patterns.</returns>
    public Regex[] GetPrefixRegexes(PatternCategory category)
    {
        // For every category except DeprecatedLegacy this returns an empty array. That includes
        // TempStaging and Testing, even though their "^" patterns are anchored at the start.
        return _prefixRegexCache.TryGetValue(category, out Regex[]? regexes) ? regexes : [];
    }

    /// <summary>
    ///     Gets the compiled non-prefix (suffix/substring) regex patterns from the registry
    ///     for a specific category. These are used for categories that have both prefix and
    ///     non-prefix patterns, allowing the caller to match the full name against non-prefix
    ///     patterns while matching after prefix removal against prefix patterns.
    /// </summary>
    /// <param name="category">The pattern category.</param>
    /// <returns>An array of compiled non-prefix regex patterns.</returns>
    public Regex[] GetNonPrefixRegexes(PatternCategory category)
    {
        // For every category except DeprecatedLegacy this holds the same patterns as
        // GetCompiledRegexes, as separate Regex instances. For DeprecatedLegacy it leaves out the
        // seven IsPrefix entries, such as "^old_" and "^legacy_".
        return _nonPrefixRegexCache.TryGetValue(category, out Regex[]? regexes) ? regexes : [];
    }

    /// <summary>
    ///     Gets the display name for a specific regex pattern string.
    ///     Searches all pattern categories to find the matching pattern.
    /// </summary>
    /// <param name="regexPattern">The regex pattern string to look up.</param>
    /// <returns>The display name for the pattern, or the original pattern string if not found.</returns>
    public string GetDisplayName(string regexPattern)
    {
        // Null and empty input both return an empty string rather than echoing the input back.
        // This keeps null out of the dictionary lookup, which would throw on a null key.
        if (string.IsNullOrEmpty(regexPattern))
        {
            return string.Empty;
        }

        // An unknown pattern string comes back unchanged, so callers always get a non-empty label
        // for non-empty input. The match is ordinal and exact: "_V\d+$" is not found and is
        // returned as-is, while "_v\d+$" yields "versioned".
        return _displayNameLookup.TryGetValue(regexPattern, out string? name)
            ? name
            : regexPattern;
    }
}
