namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// Pure (no filesystem) construction of the SSIS part-scoped registry dependencies from the
/// per-convert assessment references.
///
/// <para>
/// Only package-scoped SSIS abort references (the <c>ETL PROCESS</c> caller) are projected.
/// Each is attributed to a dependency-owning part (Pipeline / ExecuteSQL / BulkInsert /
/// ExecutePackage) of the caller's package; other parts such as connection managers and
/// variables receive no dependencies.
/// </para>
///
/// <para>
/// Resolution:
/// <list type="number">
///   <item><description>index each dependency-owning part once by its prefix
///   (the entry's prefix + "." + <c>Part.Name</c>) and its package file;</description></item>
///   <item><description>keep only references whose <c>CallerCodeUnit</c> is the package-scoped
///   <c>ETL PROCESS</c> caller;</description></item>
///   <item><description>resolve each such reference's <c>CallerCodeUnitFullName</c> to the
///   owning part: among dependency-owning parts whose prefix the caller full-name starts with,
///   parts of the same package file are preferred and the longest prefix wins;</description></item>
///   <item><description>resolve the referenced element via the caller-supplied lookup and
///   accumulate the dependency on that part, merging <c>RelationTypes</c> across multiple
///   references to the same target.</description></item>
/// </list>
/// An unmatched reference (no dependency-owning part owns it) is ignored.
/// </para>
/// </summary>
public static class SsisPartDependencyBuilder
{
    /// <summary>
    /// The SSIS package-scoped ETL-process caller code unit.
    /// </summary>
    private const string EtlProcessCallerCodeUnit = "ETL PROCESS";

    /// <summary>Static part types that own <c>Dependencies.DependsOn</c> — the control-flow elements.</summary>
    private static readonly HashSet<string> DependencyOwningPartTypes = new(StringComparer.Ordinal)
    {
        "Microsoft.Pipeline",
        "Microsoft.ExecuteSQLTask",
        "Microsoft.BulkInsertTask",
        "Microsoft.ExecutePackageTask",
    };

    /// <summary>
    /// The field name every SSIS per-part dependency update targets.
    /// </summary>
    public const string PartsFieldName = "parts";

    /// <summary>
    /// Builds the part-scoped dependency map for one per-package convert.
    /// </summary>
    /// <param name="entries">
    /// Every SSIS package of this convert: the code unit with its parts, the prefix its part
    /// prefixes are built from (prefix + "." + <c>Part.Name</c>), and its package file. The
    /// package file scopes attribution to the reference's file whenever any prefix-matching
    /// part belongs to that file; otherwise all prefix matches are considered. Among the
    /// candidates the longest prefix wins.
    /// </param>
    /// <param name="allReferences">
    /// All references of the convert. Only the package-scoped ETL-process references
    /// (<c>CallerCodeUnit == "ETL PROCESS"</c>) are consumed.
    /// </param>
    /// <param name="findExisting">
    /// Resolves a referenced element (database, schema, name) to the <c>CodeUnit</c> that owns
    /// it, or <c>null</c> when the element is not registered. An unresolved element yields a
    /// dependency with no id that is flagged missing; a resolved one uses the unit's id and
    /// missing flag.
    /// </param>
    /// <param name="nameComparer">
    /// Comparer for the per-part referenced-element grouping key.
    /// </param>
    /// <returns>
    /// Part → its dependencies. A part absent from the map has no ETL-process reference
    /// attributed to it.
    /// </returns>
    public static IReadOnlyDictionary<Parts, IReadOnlyList<Dependency>> Build(
        IReadOnlyList<(CodeUnit Entry, string Prefix, string PackageFile)> entries,
        IEnumerable<Reference> allReferences,
        Func<string?, string, string, CodeUnit?> findExisting,
        IEqualityComparer<string> nameComparer)
    {
        var indexed = BuildPrefixIndex(entries);
        var byPart = new Dictionary<Parts, Dictionary<string, DependencyAccumulator>>();

        foreach (var reference in allReferences)
        {
            // The caller code unit is compared ordinally, so only the exact "ETL PROCESS" spelling
            // and casing is consumed.
            if (!string.Equals(reference.CallerCodeUnit, EtlProcessCallerCodeUnit, StringComparison.Ordinal))
            {
                continue;
            }

            var owningPart = ResolveOwningPart(reference, indexed);
            if (owningPart is null)
            {
                continue;
            }

            // The lookup runs for every kept reference, including repeats of an already-seen
            // target whose result goes unused.
            var target = ResolveTarget(reference, findExisting);

            if (!byPart.TryGetValue(owningPart, out var byTarget))
            {
                // Grouping per part uses the supplied name comparer. With a case-insensitive
                // comparer, "DB.S.T" and "db.s.t" merge into one dependency.
                byTarget = new Dictionary<string, DependencyAccumulator>(nameComparer);
                byPart[owningPart] = byTarget;
            }

            // A null referenced full name collapses into one empty-string key, so all such
            // references on a part merge into a single dependency.
            var key = reference.ReferencedElementFullName ?? string.Empty;
            if (!byTarget.TryGetValue(key, out var acc))
            {
                // The first reference to a target fixes its id and missing flag. Later references
                // to the same key only add relation types, even if the lookup would resolve
                // differently.
                acc = target is null
                    ? new DependencyAccumulator(null, true)
                    : new DependencyAccumulator(target.Id, target.IsMissing);
                byTarget[key] = acc;
            }

            acc.AddRelationType(reference.RelationType);
        }

        var result = new Dictionary<Parts, IReadOnlyList<Dependency>>(byPart.Count);
        // Each part produces one dependency per distinct target key, listed in the per-part
        // dictionary's enumeration order.
        foreach (var (part, byTarget) in byPart)
        {
            var deps = new List<Dependency>(byTarget.Count);
            foreach (var acc in byTarget.Values)
            {
                deps.Add(new Dependency
                {
                    Id = acc.Id,
                    IsMissing = acc.IsMissing,
                    RelationTypes = acc.RelationTypes,
                });
            }

            result[part] = deps;
        }

        return result;
    }

    /// <summary>
    /// Applies the <see cref="Build"/> output to the parts of each code unit and returns one
    /// update per code unit whose parts changed: the code unit id and a field map holding the
    /// full parts list under <see cref="PartsFieldName"/>.
    /// <para>
    /// A part without an entry in <paramref name="depsByPart"/> is left untouched; a code unit
    /// with no empty id, no parts or no changed part gets no update.
    /// </para>
    /// </summary>
    /// <param name="entries">
    /// Every SSIS package code unit of this convert, with its full parts list.
    /// </param>
    /// <param name="depsByPart">The part → dependencies map built by <see cref="Build"/>.</param>
    public static List<(
            string CodeUnitId,
            IDictionary<string, object?> Parts)>
        BuildPartUpdateBatch(
            IEnumerable<CodeUnit> entries,
            IReadOnlyDictionary<Parts, IReadOnlyList<Dependency>> depsByPart)
    {
        var partsBatch = new List<(string Id, IDictionary<string, object?> Parts)>();

        foreach (var entry in entries)
        {
            var cellId = entry.Id;
            // Code units without an id can't be addressed by an update, and code units without
            // parts have nothing to change, so both are skipped.
            if (string.IsNullOrEmpty(cellId) || entry.Parts is null || entry.Parts.Count == 0)
            {
                continue;
            }

            var changed = false;
            foreach (var part in entry.Parts)
            {
                // The lookup uses the Parts instance's equality, so only parts indexed from the
                // same entries (or parts equal to them) pick up dependencies.
                if (depsByPart.TryGetValue(part, out var deps))
                {
                    (part.Dependencies ??= new Dependencies()).DependsOn = deps.ToList();
                    changed = true;
                }
            }

            if (!changed)
            {
                continue;
            }

            // The update carries the entire parts list, not only the changed parts, so the stored
            // field is overwritten as a whole.
            partsBatch.Add((cellId, new Dictionary<string, object?>
            {
                [PartsFieldName] = entry.Parts,
            }));
        }

        return partsBatch;
    }

    /// <summary>
    /// Indexes the dependency-owning parts of every package. The part prefix is built as
    /// the entry's prefix + "." + <c>Part.Name</c>, alongside the package's normalized file path.
    /// </summary>
    private static List<IndexedPart> BuildPrefixIndex(
        IReadOnlyList<(CodeUnit Entry, string Prefix, string PackageFile)> entries)
    {
        var indexed = new List<IndexedPart>();
        foreach (var (package, prefix, packageFile) in entries)
        {
            // Packages without parts contribute nothing to the index, so references into them stay
            // unmatched and are dropped.
            if (package.Parts is null || package.Parts.Count == 0)
            {
                continue;
            }

            var filePath = NormalizeFilePath(packageFile);

            foreach (var part in package.Parts)
            {
                if (IsDependencyOwningPartType(part.PartType))
                {
                    indexed.Add(new IndexedPart(
                        $"{prefix}.{part.Name}",
                        part,
                        filePath));
                }
            }
        }

        return indexed;
    }

    private static bool IsDependencyOwningPartType(string? partType)
    {
        // A null part type never owns dependencies. The set uses ordinal comparison, so type names
        // must match exactly.
        return partType is not null && DependencyOwningPartTypes.Contains(partType);
    }

    /// <summary>
    /// Attributes a reference to its owning part: among the parts whose prefix the caller
    /// full-name matches, the parts of the reference's own package file are preferred when
    /// there are any; the longest prefix wins.
    /// </summary>
    private static Parts? ResolveOwningPart(
        Reference reference,
        List<IndexedPart> indexed)
    {
        var prefixMatches = indexed
            .Where(indexedPart => IsAttributedTo(reference, indexedPart.Prefix))
            .ToList();

        var referenceFile = NormalizeFilePath(reference.FileName);
        var fileMatches = prefixMatches
            .Where(candidate => IsSameFile(candidate.PackageFile, referenceFile))
            .ToList();
        // The file filter only narrows the candidates when it leaves at least one. Otherwise every
        // prefix match across all packages stays eligible, so a reference whose file name is
        // missing or differs can still be attributed.
        if (fileMatches.Count > 0)
        {
            prefixMatches = fileMatches;
        }

        Parts? best = null;
        var bestLength = -1;
        foreach (var indexedPart in prefixMatches)
        {
            // Strict ">" keeps the first candidate on equal prefix lengths, so ties go to the
            // earliest indexed part in entry order. For example, with candidates "Pkg" (3 chars)
            // and "Pkg.DFT" (7 chars), "Pkg.DFT" wins.
            if (indexedPart.Prefix.Length > bestLength)
            {
                best = indexedPart.Part;
                bestLength = indexedPart.Prefix.Length;
            }
        }

        return best;
    }

    /// <summary>
    /// Uses forward slashes as separators and trims the path; a <c>null</c> path becomes empty.
    /// </summary>
    private static string NormalizeFilePath(string? path)
    {
        // Only separators and surrounding whitespace are normalized. Case is left as is and is
        // handled by the comparison in IsSameFile.
        return (path ?? string.Empty).Replace('\\', '/').Trim();
    }

    /// <summary>
    /// Case-insensitive file match, also when one path ends with the other at a separator.
    /// Empty paths never match.
    /// </summary>
    private static bool IsSameFile(string packageFile, string referenceFile)
    {
        // Empty paths, including a null path normalized to empty, would otherwise equal each other
        // or match any path ending in "/". Rejecting them lets the caller fall back to prefix-only
        // attribution.
        if (packageFile.Length == 0 || referenceFile.Length == 0)
        {
            return false;
        }

        // Suffix matching requires a "/" before the shorter path. "dir/a.dtsx" matches "a.dtsx"
        // but "xa.dtsx" does not, and the match works in either direction.
        return string.Equals(packageFile, referenceFile, StringComparison.OrdinalIgnoreCase)
               || packageFile.EndsWith("/" + referenceFile, StringComparison.OrdinalIgnoreCase)
               || referenceFile.EndsWith("/" + packageFile, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Delegates to the caller-supplied known-element lookup.
    /// </summary>
    private static CodeUnit? ResolveTarget(
        Reference reference,
        Func<string?, string, string, CodeUnit?> findExisting)
    {
        return findExisting(
            reference.ReferencedElementDatabase,
            reference.ReferencedElementSchema,
            reference.ReferencedElementName);
    }

    /// <summary>
    /// Attribution match: the caller full-name is the part prefix or nested inside it
    /// across a boundary (backslash or end of string) — the prefix must
    /// not auto-match a mere string extension.
    /// </summary>
    private static bool IsAttributedTo(Reference reference, string callerPrefix)
    {
        // A null caller full name becomes empty and matches only an empty prefix. A prefix is
        // never empty here because it always contains ".".
        var callerFullName = reference.CallerCodeUnitFullName ?? string.Empty;
        if (!callerFullName.StartsWith(callerPrefix, StringComparison.Ordinal))
        {
            return false;
        }

        // Boundary check: a prefix "Pkg.Task" matches "Pkg.Task" and "Pkg.Task\Inner", but not
        // "Pkg.Task2". The StartsWith test above guarantees the index is in range when the lengths
        // differ.
        return callerFullName.Length == callerPrefix.Length
               || callerFullName[callerPrefix.Length] == '\\';
    }

    /// <summary>
    /// A dependency-owning part's identity for prefix→part resolution — the part prefix,
    /// the part itself, and the owning package's normalized file path.
    /// </summary>
    private sealed record IndexedPart(
        string Prefix,
        Parts Part,
        string PackageFile);
}
