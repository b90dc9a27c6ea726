using System.Text.RegularExpressions;
using System.IO.Abstractions;
using System.Collections.Concurrent;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// The conversion-time part of the tally, handed to the conversion task as its observer.
/// For every converted BTEQ unit, its manifest <c>scriptBindings</c> are counted. Each
/// <c>imports</c> source is resolved against the source scripts' search roots and staged
/// into the unit's test folder under its fixture-relative path. The instance is shared
/// across the conversion's concurrent file conversions, so every counter is thread-safe.
/// </summary>
internal sealed partial class BteqSeedCollector
{
    private readonly IFileSystem _fileSystem;
    private readonly string _projectRoot;
    private readonly IReadOnlyList<string> _searchRoots;
    private readonly IReadOnlyDictionary<string, ParsedValue> _shellBindingValues;
    private readonly ConcurrentDictionary<string, BindingTally> _tallies = new(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<string, byte> _unresolved = new(StringComparer.Ordinal);
    private readonly ConcurrentBag<MissingFixture> _missing = [];
    private readonly ConcurrentBag<string> _unreadableScripts = [];

    /// <summary>
    /// The designer's source wrappers as placeholder-capture patterns: a converted
    /// unit's source, read through its wrapper, names the placeholders. Empty when
    /// no wrapper yields a capture pattern.
    /// </summary>
    private readonly IReadOnlyList<Regex> _placeholderRegexes;

    /// <param name="projectRoot">The project the conversion output lands in — fixtures are copied under each test's folder inside it.</param>
    /// <param name="searchRoots">Where a relative <c>imports.source</c> resolves from: the source scripts' own root, falling back to the project root.</param>
    /// <param name="shellBindingValues">User-filled shell values; a name with one resolves through <see cref="BindingSeeder"/>'s precedence.</param>
    /// <param name="sourceBindingWrappers">The designer's configured source wrappers; they name the placeholders to find.</param>
    public BteqSeedCollector(IFileSystem fileSystem, string projectRoot, IReadOnlyList<string> searchRoots, IReadOnlyDictionary<string, ParsedValue> shellBindingValues, IReadOnlyList<string> sourceBindingWrappers)
    {
        _fileSystem = fileSystem;
        _projectRoot = projectRoot;
        _searchRoots = searchRoots;
        _shellBindingValues = shellBindingValues;
        _placeholderRegexes = BuildPlaceholderRegexes(sourceBindingWrappers);
    }

    [GeneratedRegex(@"\$\{(\w+)\}")]
    private static partial Regex BindingTokenRegex();

    /// <summary>Folds one converted unit in — safe to call concurrently from the conversion's worker threads.</summary>
    public void Record(BteqScriptTest unit)
    {
        // Bindings are grouped by name so a unit that names one several times counts once; a
        // nameless binding is skipped, so it is never tallied or reported.
        foreach (var group in unit.ScriptBindings.Where(b => !string.IsNullOrEmpty(b.Name)).GroupBy(b => b.Name, StringComparer.Ordinal))
        {
            // Only the first occurrence's kind is used; later occurrences in the same unit with a
            // different kind are ignored for this unit.
            var kind = group.First().Kind;
            // The first unit to name a binding fixes its kind; later units only raise the count,
            // so a kind they declare differently is never recorded.
            _tallies.AddOrUpdate(group.Key, new BindingTally(Units: 1, kind), (_, existing) => existing with { Units = existing.Units + 1 });

            /* A name whose seeded value is not user-filled is reported as unresolved. */
            if (!BindingSeeder.Seed(kind, _shellBindingValues.GetValueOrDefault(group.Key)).IsUserFilled())
            {
                // The byte value is unused; the dictionary serves as a concurrent set, and a name
                // reported by several units or threads is kept once.
                _unresolved.TryAdd(group.Key, 0);
            }
        }

        // Fixtures are staged after the tally, and a copy failure from the file system propagates
        // to the caller rather than being recorded as missing.
        StageFixturesFor(unit);
    }

    /// <summary>
    /// The run-wide decisions: one per binding that recurred across units, built once every
    /// unit has been recorded.
    /// </summary>
    public GlobalBindingPlan BuildGlobalPlan()
    {
        var seeded = new Dictionary<string, BindingValueYaml>(StringComparer.Ordinal);
        var bindings = new List<ScriptBindings>();
        foreach (var (name, tally) in _tallies)
        {
            /* One tally per unit that names the binding — a repeat inside a unit does
               not make it global. */
            if (tally.Units >= 2)
            {
                // The seed is recomputed here from the tally's kind, not taken from any unit, so
                // every unit sharing the name gets the same value.
                seeded[name] = BindingSeeder.Seed(tally.Kind, _shellBindingValues.GetValueOrDefault(name));
                bindings.Add(new ScriptBindings { Name = name, Kind = tally.Kind });
            }
        }

        // With no binding shared by two or more units, the shared empty plan is returned instead
        // of a new instance.
        return seeded.Count == 0
            ? GlobalBindingPlan.Empty
            : new GlobalBindingPlan(seeded, bindings, seeded.Keys.ToHashSet(StringComparer.Ordinal));
    }

    /// <summary>What the user still has to supply by hand, one entry per fixture the converted scripts need but no search root holds — in a stable order.</summary>
    public IReadOnlyList<MissingFixture> MissingFixtures => _missing
        .OrderBy(m => m.UnitName, StringComparer.Ordinal)
        .ThenBy(m => m.FixturePath, StringComparer.Ordinal)
        .ToList();

    /// <summary>Bindings some unit referenced but no user value fills — what the summary reports.</summary>
    public IReadOnlyList<string> UnresolvedBindings => _unresolved.Keys.OrderBy(n => n, StringComparer.Ordinal).ToList();

    /// <summary>Source scripts whose wrapper placeholders could not be read.</summary>
    public IReadOnlyList<string> UnreadableScripts => _unreadableScripts.Distinct(StringComparer.Ordinal).OrderBy(p => p, StringComparer.Ordinal).ToList();

    /// <summary>Reports one binding as unresolved, for resolutions outside the per-unit pass.</summary>
    public void RecordUnresolved(string name) => _unresolved.TryAdd(name, 0);

    /// <summary>
    /// The binding names a unit's source reads through the designer's configured
    /// wrappers — manifest-declared or not, each name once, in order of discovery.
    /// Empty when there are no wrappers or the source cannot be read.
    /// </summary>
    public IReadOnlyList<string> DiscoverWrapperBindingNames(BteqScriptTest unit)
    {
        if (_placeholderRegexes.Count == 0 || string.IsNullOrEmpty(unit.SourceScriptPath))
        {
            return [];
        }

        // A relative script path is taken from the project root, not the search roots used for
        // imports.
        var sourcePath = Path.IsPathRooted(unit.SourceScriptPath) ? unit.SourceScriptPath : Path.Combine(_projectRoot, unit.SourceScriptPath);
        if (!_fileSystem.File.Exists(sourcePath))
        {
            return [];
        }

        string script;
        try
        {
            script = _fileSystem.File.ReadAllText(sourcePath);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            /* Unreadable: the script is recorded for the report and no names are returned. */
            _unreadableScripts.Add(sourcePath);
            return [];
        }

        var names = new List<string>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        // Names are collected across all wrappers in wrapper order, so a name matched by two
        // wrappers appears once, at its first wrapper's position.
        foreach (var regex in _placeholderRegexes)
        {
            foreach (Match match in regex.Matches(script))
            {
                // Group 1 is assumed to hold the placeholder name in every pattern the wrapper
                // template produces.
                var name = match.Groups[1].Value;
                if (seen.Add(name))
                {
                    names.Add(name);
                }
            }
        }

        return names;
    }

    private static IReadOnlyList<Regex> BuildPlaceholderRegexes(IReadOnlyList<string> wrappers)
    {
        var template = new WrapperTemplate();
        var regexes = new List<Regex>();
        foreach (var wrapper in wrappers)
        {
            // A wrapper with no capture pattern is dropped silently, so a list of only such
            // wrappers leaves discovery returning empty.
            var pattern = template.ToNameCapturePattern(wrapper);
            if (pattern is not null)
            {
                regexes.Add(new Regex(pattern));
            }
        }

        return regexes;
    }

    private void StageFixturesFor(BteqScriptTest unit)
    {
        if (unit.ScriptIo.Count == 0)
        {
            return;
        }

        var testFolder = Path.GetDirectoryName(TestArtifactPathResolver.GetTestFilePath(unit, _projectRoot));
        foreach (var io in unit.ScriptIo)
        {
            // Only input files are staged; FastLoad inputs are skipped and are never reported as
            // missing.
            if (io.Direction != ScriptIoDirection.Input || io.Format == ScriptIoFormat.FastLoad)
            {
                continue;
            }

            // The fixture path comes from the dataset name for DSN datasets and from the source
            // text for file names, while the file itself is always located by the source text.
            var fromDataset = io.Path?.Kind == ScriptIoPathKind.DsnDataset ? io.Path?.Name : null;
            var fromSource = io.Path?.Kind == ScriptIoPathKind.Filename ? io.Path?.Source : null;
            var fixturePath = StepConfigVisitor.SeedFixturePath(fromDataset, fromSource);
            var source = LocateImportFile(io.Path?.Source);
            if (source is null)
            {
                // The reported origin falls back from the source text to the dataset name, then to
                // a fixed marker when neither is present.
                _missing.Add(new MissingFixture(unit.ScopeName, fixturePath, io.Path?.Source ?? fromDataset ?? "(unresolved)"));
                continue;
            }

            // A fixture path holding subfolders keeps them, so its folder is created first; an
            // existing file at the destination is overwritten, so rerunning the conversion
            // refreshes it.
            var destination = Path.Combine(testFolder, fixturePath);
            var folder = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(folder) && !_fileSystem.Directory.Exists(folder))
            {
                _fileSystem.Directory.CreateDirectory(folder);
            }

            _fileSystem.File.Copy(source, destination, overwrite: true);
        }
    }

    /// <summary>
    /// Finds the file behind an <c>.IMPORT FILE=</c> reference: resolves a <c>${name}</c>
    /// with a literal shell value, takes an absolute path as-is, and otherwise looks
    /// the relative path up in each search root, then the project root. First hit wins.
    /// </summary>
    private string? LocateImportFile(string? pathText)
    {
        if (string.IsNullOrEmpty(pathText))
        {
            return null;
        }

        // Only literal shell values are substituted; a token with no value, or a non-literal one,
        // is left in place and then fails the check below.
        var resolved = BindingTokenRegex().Replace(pathText, m =>
            _shellBindingValues.TryGetValue(m.Groups[1].Value, out var value) && value is ParsedValue.Literal literal
                ? literal.Value
                : m.Value);
        // A path with any token still unresolved is treated as not found rather than looked up
        // with the token text in it.
        if (resolved.Contains("${", StringComparison.Ordinal))
        {
            return null;
        }

        if (Path.IsPathRooted(resolved))
        {
            return _fileSystem.File.Exists(resolved) ? resolved : null;
        }

        // The project root is tried last, even when already one of the search roots; empty roots
        // are skipped so a relative path is never probed against the working directory.
        foreach (var root in _searchRoots.Append(_projectRoot))
        {
            if (string.IsNullOrEmpty(root))
            {
                continue;
            }

            var candidate = Path.Combine(root, resolved);
            if (_fileSystem.File.Exists(candidate))
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// Kind is nullable, carrying whatever the first unit declared, including no kind.
    /// </summary>
    private readonly record struct BindingTally(int Units, ScriptBindingsKind? Kind);
}
