using System.IO.Abstractions;
using YamlDotNet.Serialization;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Derives a Snowflake-dbt root part's unit-scoped project shape: the project
/// directory the converter recorded, the converted project's own
/// <c>dbt_project.yml</c> <c>profile:</c> key, and the <c>--select</c> listing
/// the models this unit emitted.
/// </summary>
internal sealed class EtlDbtProjectShapeResolver
{
    // Relation types that carry the unit's emitted models.
    internal static readonly HashSet<string> ModelRelationTypes =
        new(StringComparer.OrdinalIgnoreCase) { "MAPPING" };

    private readonly IScaiLogger _logger;

    private readonly ICodeUnitRegistryService _registryService;

    private readonly IFileSystem _fileSystem;

    public EtlDbtProjectShapeResolver(IScaiLogger logger,
        ICodeUnitRegistryService registryService,
        IFileSystem fileSystem)
    {
        _logger = logger;
        _registryService = registryService;
        _fileSystem = fileSystem;
    }

    internal static bool IsSnowflakeDbtRootPart(Parts part)
        => EtlPartObjectTypes.Matches(part.Target?.ObjectType, "snowflake-dbt");

    internal static IReadOnlyList<Parts> FindRootParts(
        System.Collections.Generic.IEnumerable<Parts> parts)
        => parts.Where(IsSnowflakeDbtRootPart).ToList();

    /// <summary>
    /// Resolves the unit-scoped dbt project shape for one root part.
    /// </summary>
    /// <returns><c>null</c> when the part has no resolvable project directory.</returns>
    internal DbtProjectShape? TryResolve(CodeUnit unit, Parts rootPart, string? projectRoot)
    {
        // A missing directory is the only reason this returns null; an empty selector or missing
        // profile still yields a shape.
        var projectDir = ResolveProjectDir(rootPart);
        if (projectDir == null)
        {
            var warningContext = LogContext(unit);
            warningContext["partId"] = rootPart.Id ?? string.Empty;
            warningContext["partPath"] = rootPart.Target?.Path ?? string.Empty;
            _logger.Warning(
                "ETL seed: a part declares the dbt-project target shape but its recorded path has no directory component, "
                    + "so the project directory `dbt run --project-dir` needs cannot be derived; skipping the unit",
                warningContext);
            return null;
        }

        // Collected before the selector because the incomplete flag decides whether any selector
        // is emitted at all.
        var artifacts = CollectModelArtifacts(unit, rootPart, out var incomplete);
        var select = BuildSelector(unit, artifacts, projectDir, incomplete);
        var profileName = TryReadDbtProfile(rootPart, projectRoot);
        return new DbtProjectShape(projectDir, select, profileName);
    }

    /// <summary>
    /// The dbt project directory: every part of the root's recorded path before
    /// the file name, or <c>null</c> when the path has no directory component.
    /// </summary>
    private static string? ResolveProjectDir(Parts rootPart)
    {
        var normalized = EtlPartPaths.NormalizeSeparators(rootPart.Target?.Path);
        if (normalized == null)
        {
            return null;
        }

        var lastSlash = normalized.LastIndexOf('/');
        // Index 0 is excluded too, so "/dbt_project.yml" yields null rather than an empty
        // directory; "proj/sub/dbt_project.yml" gives "proj/sub".
        return lastSlash > 0 ? normalized[..lastSlash] : null;
    }

    /// <summary>
    /// Artifacts of the model units this project owns, read from the part graph:
    /// every model-labeled dependency, or one that is itself a dbt model unit,
    /// resolves through the registry to that unit's model parts. With no such
    /// edge, the unit's own code parts are the fallback.
    /// <paramref name="incomplete"/> is set when a dependency could not
    /// be enumerated; the caller then emits no selector rather than listing a
    /// subset.
    /// </summary>
    private List<ModelArtifact> CollectModelArtifacts(
        CodeUnit unit,
        Parts rootPart,
        out bool incomplete)
    {
        // Any single unenumerable dependency sets this, and it stays set even when other
        // dependencies did contribute artifacts.
        incomplete = false;
        var artifacts = new List<ModelArtifact>();
        // An edge counts when labeled as a model link, or when its unit is
        // itself a dbt model.
        var dependsOn = unit.Dependencies?.DependsOn ?? [];
        foreach (var dependency in dependsOn)
        {
            // Label match is case-insensitive through the set's comparer; a null label list counts
            // as unlabeled.
            var labeled = dependency.RelationTypes?.Any(ModelRelationTypes.Contains) == true;
            var dependent = dependency.Id == null ? null : _registryService.GetById(dependency.Id);
            // An unlabeled edge whose unit is missing from the registry is skipped silently, not
            // counted as incomplete.
            if (!labeled && dependent?.Source?.ObjectType != ObjectType.DbtModel)
            {
                continue;
            }

            if (dependent == null)
            {
                incomplete = true;
                var warningContext = LogContext(unit);
                warningContext["dependencyId"] = dependency.Id ?? string.Empty;
                _logger.Warning(
                    "ETL seed: a dependency labelled as carrying dbt models is not in the registry, so the model set cannot be "
                        + "enumerated; emitting no `select:` so the whole dbt project is built rather than an under-selecting subset",
                    warningContext);
                continue;
            }

            // A peer unit that records no per-model parts cannot be listed; the
            // selector is then dropped so the whole project is built.
            var modelParts = dependent.Parts
                ?.Where(p => p.Target?.Format == TargetFormat.Code
                    && EtlPartObjectTypes.Matches(p.Target?.ObjectType, EtlPartObjectTypes.Model))
                .ToList()
                ?? [];
            if (modelParts.Count == 0)
            {
                incomplete = true;
                var warningContext = LogContext(unit);
                warningContext["peerUnitId"] = dependent.Id ?? string.Empty;
                _logger.Warning(
                    "ETL seed: a mapping unit reached from this dbt project records no per-model parts (convert collapses "
                        + "the model chain into a single converted file), so the models it emitted cannot be listed; emitting "
                        + "no `select:` so the whole project is built. TODO(SNOW-3899405): remove this degradation once the "
                        + "converter records one part per emitted dbt model",
                    warningContext);
                continue;
            }

            artifacts.AddRange(modelParts.Select(ModelArtifact.From));
        }

        // The fallback runs only when no model edge contributed and none failed; an incomplete set
        // is never topped up with the unit's own parts.
        if (artifacts.Count == 0 && !incomplete)
        {
            // No model edges at all: the unit's own code parts are the model set.
            artifacts.AddRange(
                (unit.Parts ?? [])
                    .Where(p => p != rootPart && p.Target?.Format == TargetFormat.Code)
                    .Select(ModelArtifact.From));
        }

        return artifacts;
    }

    private string? BuildSelector(
        CodeUnit unit,
        IReadOnlyList<ModelArtifact> artifacts,
        string projectDir,
        bool incomplete)
    {
        // Never publish an incomplete or empty selection.
        if (incomplete || artifacts.Count == 0)
        {
            return null;
        }

        // Names are used only when every artifact has one; mixing names and paths in one selection
        // is never done.
        if (artifacts.All(a => !string.IsNullOrWhiteSpace(a.ModelName)))
        {
            return Join(artifacts.Select(a => a.ModelName!.Trim()));
        }

        var relative = artifacts.Select(a => ToProjectRelative(a.Path, projectDir)).ToList();
        // One path outside the project directory drops the whole path selector, e.g.
        // "proj/models/a.sql" under "proj" gives "path:models/a.sql".
        if (relative.All(r => r != null))
        {
            return Join(relative.Select(r => "path:" + r));
        }

        var warningContext = LogContext(unit);
        warningContext["projectDir"] = projectDir;
        _logger.Warning(
            "ETL seed: this dbt project's models carry neither a model name nor a path inside the project directory, so no "
                + "selector can name all of them; emitting no `select:` so the whole project is built rather than an "
                + "under-selecting subset",
            warningContext);
        return null;
    }

    private static string Join(System.Collections.Generic.IEnumerable<string> selectors)
        => string.Join(" ", selectors.Distinct(StringComparer.Ordinal));

    /// <summary>
    /// Converts a source path to a path relative to the detected project directory.
    /// </summary>
    /// <remarks>
    /// Matches on a directory-component boundary and preserves subfolders beneath
    /// the project root.
    /// </remarks>
    private static string? ToProjectRelative(string? path, string projectDir)
    {
        var normalized = EtlPartPaths.NormalizeSeparators(path);
        if (normalized == null)
        {
            return null;
        }

        // The trailing slash keeps "proj" from matching "project/x.sql"; a path equal to the
        // directory itself does not match.
        var boundary = projectDir + "/";
        return normalized.StartsWith(boundary, StringComparison.OrdinalIgnoreCase)
            ? normalized[boundary.Length..]
            : null;
    }

    /// <summary>
    /// Reads the converted project's own <c>profile:</c> key from the candidate
    /// file locations the converted dbt project may live under. Only a missing or
    /// keyless file is treated as "no <c>profile:</c>": any other read/parse
    /// failure is logged and the next candidate is tried, so an operational error
    /// is never mistaken for an absent key.
    /// </summary>
    private string? TryReadDbtProfile(Parts rootPart, string? projectRoot)
    {
        var partPath = rootPart.Target?.Path;
        if (string.IsNullOrWhiteSpace(partPath))
        {
            return null;
        }

        // The null-forgiving operator only silences the compiler; a null root reaches Path.Combine
        // unchanged.
        foreach (var candidate in EtlPartPaths.EnumeratePartPathCandidates(partPath, projectRoot!))
        {
            try
            {
                if (!_fileSystem.File.Exists(candidate))
                {
                    continue;
                }

                // A fresh deserializer per candidate; an empty file deserializes to null and falls
                // through to the debug log.
                var document = new DeserializerBuilder().Build()
                    .Deserialize<Dictionary<string, object>>(_fileSystem.File.ReadAllText(candidate));
                // A non-string or empty profile value is treated as absent, and the next candidate
                // is still tried.
                if (document != null && document.TryGetValue("profile", out var profile)
                    && profile is string name && name.Length > 0)
                {
                    return name;
                }

                _logger.Debug(
                    "ETL seed: the converted dbt project declares no `profile:`; omitting the key so the runner "
                        + "derives it from the project itself",
                    new Dictionary<string, object> { ["candidate"] = candidate });
            }
            catch (Exception ex)
            {
                _logger.Error(
                    "ETL seed: could not read a converted dbt_project.yml candidate; continuing to the next location",
                    ex,
                    new Dictionary<string, object>
                    {
                        ["partPath"] = partPath,
                        ["candidate"] = candidate
                    });
            }
        }

        return null;
    }

    private static Dictionary<string, object> LogContext(CodeUnit unit)
        => Platforms.EtlSeedUnitContext.LogContextFor(unit);

    private readonly record struct ModelArtifact(string? ModelName, string? Path)
    {
        /// <summary>
        /// Name and path are copied as recorded; trimming and normalizing happen later in the
        /// selector.
        /// </summary>
        internal static ModelArtifact From(Parts part) => new(part.Target?.ModelName, part.Target?.Path);
    }
}
