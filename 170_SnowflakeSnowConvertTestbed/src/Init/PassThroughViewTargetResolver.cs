#nullable enable
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Points a join at the table a view the join names passes straight through.
///
/// <para>A view is redirected only when the raw source file of <b>its own</b>
/// definition reads as <c>SELECT * FROM &lt;one relation&gt;</c>, and the relation
/// it reads is itself a recorded table, so the redirection rests on SnowConvert's
/// registry and the file, never on a name alone.
/// </para>
/// </summary>
internal sealed class PassThroughViewTargetResolver(IFileSystem fileSystem)
{
    /// <summary>A view the registry says reads one recorded table.</summary>
    private sealed record ViewCandidate(string View, CodeUnit Unit, string Table);

    /// <summary>
    /// What the file says about one view — the table it reads,
    /// or why that is not known, said once in the diagnostics.
    /// </summary>
    private sealed record ViewVerdict(string? Table, string? DeclineReason)
    {
        public static ViewVerdict Redirected(string table) => new(table, null);

        public static ViewVerdict Declined(string reason) => new(null, reason);
    }

    /// <summary>What the joins through a redirected view now name, as the diagnostic says it.</summary>
    internal const string RedirectedPhrase = "now name the table it selects every column of";

    /// <summary>Why a view whose definition is not a plain pass-through is not redirected.</summary>
    internal const string NotPassThroughReason = "its definition is not a SELECT * of that table alone";

    /// <summary>Why a view whose source file cannot be read is not redirected.</summary>
    internal const string NoDefinitionReason = "its source declares no definition init can read";

    /// <returns>
    /// The constraint sources with the joins that name a redirected view
    /// rewritten onto the table behind it, or the same list when no join was
    /// rewritten. Order is kept, and only the joins of a source that names one
    /// are copied.
    /// </returns>
    public IReadOnlyList<TestbedConstraintSourceState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<CodeUnit> codeUnits,
        string projectRoot,
        ICollection<string> diagnostics)
    {
        // With no candidate view there is nothing to rewrite, and the caller's list is returned
        // unchanged.
        var candidates = Candidates(tables, codeUnits);
        if (candidates.Count == 0)
        {
            return procedures;
        }

        // A verdict is computed lazily, so a view's file is read only if some join names it.
        var joins = new ViewJoins(candidates, candidate => Verdict(candidate, projectRoot));

        TestbedConstraintSourceState[]? rewritten = null;
        for (var i = 0; i < procedures.Count; i++)
        {
            // Only ETL constraint sources are rewritten. Other entries keep their slot and are
            // never copied.
            if (!((ITestbedObjectState)procedures[i]).IsEtlConstraintSource)
            {
                continue;
            }

            // A reference-equal result means no join of this source changed.
            var converted = joins.Rewrite(procedures[i]);
            if (!ReferenceEquals(converted, procedures[i]))
            {
                (rewritten ??= procedures.ToArray())[i] = converted;
            }
        }

        // The report runs after every source has been rewritten, so each view is named once with
        // all the objects that named it.
        joins.Report(diagnostics);
        // Returns the caller's own list when nothing changed, and a copy in the same order
        // otherwise.
        return rewritten ?? procedures;
    }

    /// <returns>
    /// The views whose reads all name one recorded table, keyed by the view's
    /// name key, each with the table it reads.
    /// </returns>
    private static Dictionary<string, ViewCandidate> Candidates(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<CodeUnit> codeUnits)
    {
        var found = new Dictionary<string, ViewCandidate>(StringComparer.Ordinal);
        // Without any view unit, the table indexes are never built.
        if (!codeUnits.Any(IsView))
        {
            return found;
        }

        // Each table by its name key, and by the registry id it was read from.
        var idToTable = new Dictionary<string, string>(StringComparer.Ordinal);
        var tableKeys = new HashSet<string>(StringComparer.Ordinal);
        foreach (var table in tables)
        {
            tableKeys.Add(IdentifierNormalizer.NameKey(table.Object));
            if (table.CodeUnitId is { Length: > 0 } id)
            {
                // On a duplicate id the first table is kept.
                idToTable.TryAdd(id, table.Object);
            }
        }

        // A view whose name is also a table's is skipped, as is a second view
        // under the same key.
        foreach (var view in codeUnits.Where(IsView))
        {
            var name = view.Source?.CanonicalName;
            // A view that shares a key with a table is skipped, because redirecting it would not
            // change the name the join resolves to. For a duplicate key, only the first view is
            // kept.
            if (name is not { Length: > 0 }
                || tableKeys.Contains(IdentifierNormalizer.NameKey(name))
                || found.ContainsKey(IdentifierNormalizer.NameKey(name)))
            {
                continue;
            }

            // Only a view that reads exactly one recorded table is a candidate.
            var dependency = OnlyReadDependency(view);
            // A dependency whose id belongs to no recorded table produces no candidate.
            if (dependency is not null && idToTable.TryGetValue(dependency, out var table))
            {
                found[IdentifierNormalizer.NameKey(name)] = new ViewCandidate(name, view, table);
            }
        }

        return found;
    }

    /// <returns>
    /// The id of the one relation the view reads, or <c>null</c> when the
    /// registry names none, more than one, or one that is not only read.
    /// </returns>
    private static string? OnlyReadDependency(CodeUnit view)
    {
        // A dependency without an id names nothing that can be looked up.
        var readRelations = (view.Dependencies?.DependsOn ?? new List<Dependency>())
            .Where(d => d.Id is { Length: > 0 })
            .ToList();

        // Several referrals are allowed only when they all share one id, and each of them must
        // read the relation without writing it.
        if (readRelations.Count == 0
            || readRelations.Select(d => d.Id).Distinct(StringComparer.Ordinal).Count() != 1
            || !readRelations.All(referral =>
                {
                    // Every referral must read the relation and not write it.
                    var (reads, writes) = RelationTypeClassifier.Classify(referral.RelationTypes);
                    return reads && !writes;
                }))
        {
            return null;
        }

        return readRelations[0].Id;
    }

    private static bool IsView(CodeUnit unit) => unit.Source?.ObjectType is ObjectType.View;

    private PassThroughViewTargetResolver.ViewVerdict Verdict(ViewCandidate candidate, string projectRoot)
    {
        // The definition is read from the view's own source file.
        var relativePath = candidate.Unit.Files?.Source?.Path;
        // With no source path recorded, there is no file to read the definition from.
        if (relativePath is not { Length: > 0 })
        {
            return ViewVerdict.Declined(NoDefinitionReason);
        }

        // A rooted path is used as written. Any other path is resolved against the project root.
        var path = fileSystem.Path.IsPathRooted(relativePath)
            ? relativePath
            : fileSystem.Path.Combine(projectRoot, relativePath);

        string? text;
        try
        {
            // A file missing at this point gives null rather than throwing. Read failures are
            // caught below and turned into a decline that carries the message.
            text = fileSystem.File.Exists(path) ? fileSystem.File.ReadAllText(path) : null;
        }
        catch (Exception exception) when (exception is System.IO.IOException or UnauthorizedAccessException)
        {
            return ViewVerdict.Declined($"{NoDefinitionReason} ('{relativePath}': {exception.Message})");
        }

        if (text is null)
        {
            return ViewVerdict.Declined($"its source declares no definition init can read ('{relativePath}' does not exist)");
        }

        // The text is masked before matching. The relation the file selects must also be the table
        // the registry recorded, so the file and the registry have to agree.
        var selectedRelation = PassThroughViewDefinition.SelectedRelation(SqlSourceMask.Masked(text), candidate.Unit.Source);
        if (selectedRelation is null || !IdentifierNormalizer.SameTableBySuffix(selectedRelation, candidate.Table))
        {
            return ViewVerdict.Declined(NotPassThroughReason);
        }

        return ViewVerdict.Redirected(candidate.Table);
    }

    /// <summary>
    /// Rewrites joins onto the tables behind redirected views: each view is
    /// judged once, and every procedure that named it is remembered.
    /// </summary>
    private sealed class ViewJoins(
        IReadOnlyDictionary<string, ViewCandidate> candidates,
        Func<ViewCandidate, ViewVerdict> verdictOf)
    {
        /// <summary>
        /// Verdicts are keyed by the view's name key, so every spelling of one view shares a single
        /// verdict.
        /// </summary>
        private readonly Dictionary<string, ViewVerdict> _verdicts = new(StringComparer.Ordinal);

        /// <summary>
        /// Which procedures the redirections served: the report below names a view
        /// once, not once per join that named it.
        /// </summary>
        private readonly Dictionary<string, SortedSet<string>> _referencedBy = new(StringComparer.Ordinal);

        public TestbedConstraintSourceState Rewrite(TestbedConstraintSourceState source)
        {
            ProcedureJoinState[]? joins = null;
            for (var i = 0; i < source.Joins.Count; i++)
            {
                var join = source.Joins[i];
                // Both sides are checked on their own, and a join is copied only when at least one
                // side is redirected.
                var left = Redirect(join.LeftTable, source.Object);
                var right = Redirect(join.RightTable, source.Object);
                if (left is not null || right is not null)
                {
                    (joins ??= source.Joins.ToArray())[i] =
                        join with { LeftTable = left ?? join.LeftTable, RightTable = right ?? join.RightTable };
                }
            }

            // The source is returned as-is when no join changed, which is how Apply spots an
            // unchanged source.
            return joins is null ? source : source with { Joins = joins };
        }

        /// <summary>One message per view a join named, in order of the view's name.</summary>
        public void Report(ICollection<string> diagnostics)
        {
            // Views are sorted by name, so the diagnostics come out in a stable order whatever
            // order the procedures arrive in.
            foreach (var (key, referencedBy) in _referencedBy.OrderBy(entry => candidates[entry.Key].View, StringComparer.Ordinal))
            {
                var candidate = candidates[key];
                var verdict = _verdicts[key];
                var names = $"{referencedBy.Count} object(s) ({string.Join(", ", referencedBy)})";

                diagnostics.Add(verdict.Table is not null
                    ? $"View {candidate.View}: the joins {names} make through it {RedirectedPhrase}, {verdict.Table}."
                    : $"View {candidate.View} reads {candidate.Table}, but {verdict.DeclineReason}; the joins {names} make through it are left as mined, so they couple no generated rows.");
            }
        }

        private string? Redirect(string reference, string sourceObject)
        {
            // A null or empty side is left unchanged.
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }

            var key = IdentifierNormalizer.NameKey(reference);
            if (!candidates.TryGetValue(key, out var candidate))
            {
                return null;
            }

            // The first time a key is seen, its verdict and its referrer set are created together,
            // which lets Report index both without a check.
            if (!_verdicts.TryGetValue(key, out var verdict))
            {
                verdict = verdictOf(candidate);
                _verdicts[key] = verdict;
                _referencedBy[key] = new SortedSet<string>(StringComparer.Ordinal);
            }

            // Referrers are recorded even when the verdict declines, so the decline can name them.
            _referencedBy[key].Add(sourceObject);
            // Null means a declined view and leaves the join side as mined.
            return verdict.Table;
        }
    }
}
