using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Services;

/// <summary>
/// Projects scai's per-project registry snapshot onto <see cref="ScaiRegistryEntry"/>, keeping
/// only in-scope procedures (or those the run pins by id) whose identity (id, source name, file path) is populated and
/// refusing any source path that reaches outside the project root. Artifact presence (<see cref="ScaiRegistryEntry.ConvertedFilePath"/>)
/// is recorded per entry but never filters here.
/// </summary>
internal sealed class ScaiRegistryReader : IRegistryReader
{
    private readonly ICodeUnitCatalogFactory catalogFactory;
    private readonly IScaiLogger logger;

    private const string EscapesProjectRoot = "escapes the project root";
    private const string HoldsInvalidCharacter = "holds a character no path may contain";

    public ScaiRegistryReader(ICodeUnitCatalogFactory catalogFactory, IScaiLogger logger)
    {
        this.catalogFactory = catalogFactory;
        this.logger = logger;
    }

    public RegistryReadResult ReadEntries(string projectRoot, IReadOnlyCollection<string>? pinnedIds = null)
    {
        using var catalog = catalogFactory.Open(projectRoot);
        var entries = new List<ScaiRegistryEntry>();
        var excluded = new List<string>();
        // Candidates are sorted by id with ordinal comparison, so the entry list and the excluded
        // list come out in the same order on every run and culture.
        foreach (var codeUnit in catalog.FindAll()
                     .Where(codeUnit => IsInScopeProcedure(codeUnit, pinnedIds))
                     .Where(HasResolvableSource)
                     .OrderBy(codeUnit => codeUnit.Id, System.StringComparer.Ordinal))
        {
            // A unit whose source path is refused lands in the excluded list by id; the filter
            // above guarantees that id is non-null.
            var entry = ContainedEntry(ToEntry(codeUnit), projectRoot);
            if (entry is not null)
                entries.Add(entry);
            else
                excluded.Add(codeUnit.Id!);
        }

        return new RegistryReadResult(entries, excluded);
    }

    /// <summary>
    /// InScope is nullable, so a unit with no scope flag recorded counts as out of scope. A unit the
    /// run pins by id is taken as designated, as code deploy takes one, whatever its flag.
    /// </summary>
    private static bool IsInScopeProcedure(CodeUnit codeUnit, IReadOnlyCollection<string>? pinnedIds) =>
        (codeUnit.InScope == true || codeUnit.Id is { } id && pinnedIds?.Contains(id) == true) && codeUnit.Kind == CodeUnitKind.DatabaseObject && codeUnit.Source?.ObjectType == ObjectType.Procedure;

    /// <summary>
    /// These three are exactly the members ToEntry dereferences with the null-forgiving operator,
    /// so this filter must run before it.
    /// </summary>
    private static bool HasResolvableSource(CodeUnit codeUnit) =>
        codeUnit.Id is not null && codeUnit.Source?.CanonicalName is not null && codeUnit.Files?.Source?.Path is not null;

    private ScaiRegistryEntry? ContainedEntry(ScaiRegistryEntry entry, string projectRoot)
    {
        // Only the source path decides whether the entry survives; the converted and artifacts
        // paths are checked separately below and merely cleared when refused.
        var sourceRefusal = RefusalOf(entry.SourceFilePath, projectRoot);
        if (sourceRefusal is not null)
        {
            logger.Warning("Skipping a registry entry whose source path cannot be read under the project root",
                PathContext(entry.Id, "source", entry.SourceFilePath, projectRoot, sourceRefusal));
            return null;
        }

        // A rooted path makes Path.Combine discard the project root, so it is only kept because
        // the containment check above already passed on the combined result.
        WarnIfRooted(entry.SourceFilePath, "source", entry.Id, projectRoot);
        return entry with
        {
            ConvertedFilePath = ContainedOrNull(entry.ConvertedFilePath, "converted", entry.Id, projectRoot),
            ArtifactsPath = ContainedOrNull(entry.ArtifactsPath, "artifacts", entry.Id, projectRoot)
        };
    }

    // An artifact path that cannot be read under the project root is dropped with a warning
    // rather than excluding the whole entry.
    private string? ContainedOrNull(string? path, string pathKind, string id, string projectRoot)
    {
        if (path is null)
            return null;
        var refusal = RefusalOf(path, projectRoot);
        if (refusal is not null)
        {
            logger.Warning("Ignoring a registry path that cannot be read under the project root",
                PathContext(id, pathKind, path, projectRoot, refusal));
            return null;
        }

        WarnIfRooted(path, pathKind, id, projectRoot);
        return path;
    }

    private static string? RefusalOf(string path, string projectRoot)
    {
        // This check comes first, because a path with an invalid character is refused before it is
        // combined or resolved against the root.
        if (path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
            return HoldsInvalidCharacter;
        return PathGuard.IsWithinDirectory(System.IO.Path.Combine(projectRoot, path), projectRoot)
            ? null
            : EscapesProjectRoot;
    }

    private void WarnIfRooted(string path, string pathKind, string id, string projectRoot)
    {
        if (System.IO.Path.IsPathRooted(path))
            logger.Warning("Keeping a rooted registry path because it resolves inside the project root",
                PathContext(id, pathKind, path, projectRoot));
    }

    // The refused path itself is left out when it holds an invalid character.
    private static Dictionary<string, object> PathContext(string id, string pathKind, string path, string projectRoot, string? reason = null)
    {
        var context = new Dictionary<string, object>
        {
            ["code_unit_id"] = id,
            ["path_kind"] = pathKind,
            ["project_root"] = projectRoot
        };
        // A path holding an invalid character is kept out of the log context; every other path,
        // refused or kept, is logged.
        if (reason != HoldsInvalidCharacter)
            context["path"] = path;
        if (reason is not null)
            context["reason"] = reason;
        return context;
    }

    private static ScaiRegistryEntry ToEntry(CodeUnit codeUnit) => new(
        Id: codeUnit.Id!,
        CanonicalName: codeUnit.Source!.CanonicalName!,
        SourceFilePath: codeUnit.Files!.Source!.Path!,
        SourceChecksum: codeUnit.Files.Source.Checksum,
        ConvertedFilePath: codeUnit.Files.Converted?.Path,
        ArtifactsPath: codeUnit.Files.Artifacts?.Path,
        TargetCanonicalName: codeUnit.Target?.CanonicalName,
        CalleeIds: CalleeIdsOf(codeUnit));

    /// <summary>
    /// The ids of the code units this one depends on through an "EXECUTE" relation, in registry
    /// order and without duplicates. A missing dependency has no usable id and contributes nothing.
    /// </summary>
    private static List<string> CalleeIdsOf(CodeUnit codeUnit)
    {
        var ids = new List<string>();
        var seen = new HashSet<string>(System.StringComparer.Ordinal);
        // A dependency counts as a callee only when it is not flagged missing, has a non-empty id
        // and lists "EXECUTE" in any letter case; a null IsMissing or RelationTypes passes or
        // fails as the comparisons show.
        var dependents = (codeUnit.Dependencies?.DependsOn ?? [])
            .Where(dependency => dependency.IsMissing != true
                && dependency.Id is { Length: > 0 }
                && dependency.RelationTypes?.Contains("EXECUTE", System.StringComparer.OrdinalIgnoreCase) == true)
            .Select(dependency => dependency.Id!);
        foreach (var id in dependents)
        {
            // First occurrence wins: ids A, B, A come out as A, B.
            if (seen.Add(id))
                ids.Add(id);
        }

        return ids;
    }
}
