using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Rebinds every authored identifier in the enrichment to the canonical identity the
/// compiled state already knows. Each authored table spelling is resolved once, and
/// ambiguous tables and routines are reported as errors.
/// </summary>
internal static class EnrichmentIdentifierResolver
{
    /// <summary>Binds every identifier and returns the re-bound envelope.</summary>
    internal static EnrichmentEnvelope Canonicalize(EnrichmentEnvelope envelope, EnrichmentWorkingState ws, EnrichmentContext ctx)
    {
        // One binder serves the whole envelope, so its table cache and routine ambiguity set make
        // each ambiguous spelling report only once across all kinds.
        var binder = new Binder(ws, ctx);
        return new EnrichmentEnvelope
        {
            ColumnEnrichments = Map(envelope.ColumnEnrichments, e => e with
            {
                Table = binder.Table(e.Table),
                Column = binder.Column(e.Table, e.Column),
                Derivation = e.Derivation is null ? null : e.Derivation with { FromColumn = binder.Column(e.Table, e.Derivation.FromColumn) }
            }),
            BranchValues = Map(envelope.BranchValues, e => e with { Table = binder.Table(e.Table), Column = binder.Column(e.Table, e.Column) }),
            TemporalAlignment = Map(envelope.TemporalAlignment, e => e with
            {
                Table = binder.Table(e.Table),
                ColumnDeb = binder.Column(e.Table, e.ColumnDeb),
                ColumnFin = binder.Column(e.Table, e.ColumnFin)
            }),
            FkChains = Map(envelope.FkChains, e => e with
            {
                ChildTable = binder.Table(e.ChildTable),
                ChildCol = binder.Column(e.ChildTable, e.ChildCol),
                ParentTable = binder.Table(e.ParentTable),
                ParentCol = binder.Column(e.ParentTable, e.ParentCol)
            }),
            CorrelatedGroups = Map(envelope.CorrelatedGroups, e => e with
            {
                Tables = e.Tables.Select(t => t with { Table = binder.Table(t.Table), Columns = t.Columns.Select(c => binder.Column(t.Table, c)).ToArray() }).ToArray(),
                TupleColumns = e.TupleColumns.Select(binder.TupleColumn).ToArray()
            }),
            AntiJoinTables = Map(envelope.AntiJoinTables, e => e with { Table = binder.Table(e.Table), FkColumn = binder.Column(e.Table, e.FkColumn) }),
            TemporalWindowBindings = Map(envelope.TemporalWindowBindings, e => e with
            {
                ChildTable = binder.Table(e.ChildTable),
                ChildDateColumn = binder.Column(e.ChildTable, e.ChildDateColumn),
                ChildKeyColumns = e.ChildKeyColumns.Select(c => binder.Column(e.ChildTable, c)).ToArray(),
                ParentTable = binder.Table(e.ParentTable),
                ParentFromColumn = binder.Column(e.ParentTable, e.ParentFromColumn),
                ParentToColumn = binder.Column(e.ParentTable, e.ParentToColumn),
                ParentKeyColumns = e.ParentKeyColumns.Select(c => binder.Column(e.ParentTable, c)).ToArray(),
                ParentFilters = e.ParentFilters?.Select(f => f with { Column = binder.Column(e.ParentTable, f.Column) }).ToArray()
            }),
            PredicateFills = Map(envelope.PredicateFills, e => e with { Table = binder.Table(e.Table), Column = e.Column is null ? null : binder.Column(e.Table, e.Column) }),
            JoinRows = Map(envelope.JoinRows, e => e with { Table = binder.Table(e.Table), Column = binder.Column(e.Table, e.Column), Parent = binder.TupleColumn(e.Parent) }),
            UniqueWhere = Map(envelope.UniqueWhere, e => e with
            {
                Table = binder.Table(e.Table),
                Columns = e.Columns.Select(c => binder.Column(e.Table, c)).ToArray(),
                Where = e.Where with { Column = binder.Column(e.Table, e.Where.Column) },
                FlagIsBoolean = binder.IsBoolean(e.Table, e.Where.Column)
            }),
            ParamValues = Map(envelope.ParamValues, e => e with { Object = binder.Routine(e.Object), Parameter = binder.Parameter(e.Object, e.Parameter) }),
            ContractFacts = Map(envelope.ContractFacts, g => g with
            {
                Facts = g.Facts.Select(f => f with
                {
                    Table = binder.Table(f.Table),
                    Columns = f.Columns.Select(c => binder.Column(f.Table, c)).ToArray(),
                    Other = f.Other is null ? null : binder.TupleColumn(f.Other)
                }).ToArray()
            })
        };
    }

    /// <summary>
    /// Binds one kind's identifiers. Returns <c>null</c> for an absent kind, so a package
    /// without the kind round-trips unchanged.
    /// </summary>
    private static IReadOnlyList<T>? Map<T>(IReadOnlyList<T>? source, Func<T, T> rebind)
        => source is null ? null : source.Select(rebind).ToArray();

    /// <summary>
    /// Resolves authored identifiers against the compiled state and reports, once per distinct
    /// spelling, every ambiguous table or routine. Column binding is only meaningful once the
    /// table is bound, so an unresolved table leaves its columns as authored.
    /// </summary>
    private sealed class Binder
    {
        private readonly EnrichmentWorkingState ws;
        private readonly EnrichmentContext ctx;
        private readonly Lazy<TableNameResolver> _resolver;
        /// <summary>
        /// Keys are compared ordinally, so spellings that differ only in case or quoting are cached
        /// and reported separately.
        /// </summary>
        private readonly Dictionary<string, string> _tables = new(StringComparer.Ordinal);
        private readonly HashSet<string> _ambiguousRoutines = new(StringComparer.Ordinal);

        public Binder(EnrichmentWorkingState ws, EnrichmentContext ctx)
        {
            this.ws = ws;
            this.ctx = ctx;
            // The resolver is built lazily, so an envelope with no table references never indexes
            // ws.Tables.
            _resolver = new Lazy<TableNameResolver>(() => new TableNameResolver(ws.Tables));
        }

        /// <summary>The compiled spelling of a table, or the authored name when nothing matches.</summary>
        internal string Table(string authored)
        {
            // The cache also holds authored names that failed to resolve, so an ambiguity error is
            // added at most once per spelling.
            if (_tables.TryGetValue(authored, out var cached))
            {
                return cached;
            }

            var bound = ResolveTable(authored);
            _tables[authored] = bound;
            return bound;
        }

        /// <summary>The compiled spelling of a column, or the authored name when nothing matches.</summary>
        internal string Column(string authoredTable, string authored)
        {
            // Column passes the authored table through Table, which hits the cache, so an
            // ambiguous table is never reported twice; if the table stays unresolved, the column
            // comes back exactly as authored.
            return ws.TryGetTableIndex(Table(authoredTable), out var index)
                ? DeclaredColumnBinder.Bind(ws[index].Columns, authored)
                : authored;
        }

        /// <summary>
        /// The generator's row key for an <c>object</c> on the wire (<see cref="CallTargetKey"/>):
        /// an exact identity wins outright; else a routine whose code unit id matches exactly once;
        /// else a call target succeeds when exactly one routine shares its comparison key.
        /// More than one match reports once per spelling and passes the authored name through.
        /// </summary>
        internal string Routine(string authored)
        {
            // An exact identity wins before any other rule is tried, so an authored object that
            // matches exactly is never flagged as ambiguous, even when overloads share its key.
            if (ws.TryGetConstraintSourceIndex(authored, out var exact))
            {
                return ws.ConstraintSources[exact].Object;
            }

            // A code unit id that matches more than one source is not an error here; it falls
            // through to the call-target comparison.
            var bareMatches = ws.ConstraintSources.Where(s => string.Equals(s.CodeUnitId, authored, StringComparison.Ordinal)).ToArray();
            if (bareMatches.Length == 1)
            {
                return bareMatches[0].Object;
            }

            var key = CallTargetKey(authored);
            var matches = ws.ConstraintSources.Where(s => CallTargetKey(s.Object) == key).ToArray();
            // Add returns false for a spelling already seen, which keeps repeated param_values
            // entries for the same object from duplicating the error.
            if (matches.Length > 1 && _ambiguousRoutines.Add(authored))
            {
                ctx.Errors.Add($"param_values: object '{authored}' is ambiguous: it matches {matches.Length} "
                    + $"overloads ({string.Join(", ", matches.Select(s => s.Object))}). Use the exact object.");
            }

            // Both zero matches and an ambiguous match return the authored name unchanged, and
            // only the ambiguous case records an error.
            return matches.Length == 1 ? matches[0].Object : authored;
        }

        /// <summary>The generator's comparison form of an object identity (<see cref="ExecLogPlanner.CallTarget"/>).</summary>
        private static string CallTargetKey(string identity)
            => IdentifierNormalizer.NormalizeForComparison(ExecLogPlanner.CallTarget(identity));

        /// <summary>The compiled spelling of a parameter, or the authored name when nothing matches.</summary>
        internal string Parameter(string authoredRoutine, string authored)
        {
            // The routine is rebound first because the exact index lookup only succeeds on a
            // compiled identity, not on a bare or differently spelled name.
            return ws.TryGetConstraintSourceIndex(Routine(authoredRoutine), out var routine)
                ? ws.ConstraintSources[routine].Parameters.FirstOrDefault(p => string.Equals(p.Name.Trim(), authored.Trim(), StringComparison.OrdinalIgnoreCase))?.Name ?? authored
                : authored;
        }

        /// <summary>Whether a bound column types as boolean — the kind decision behind an as-int rewrite.</summary>
        internal bool IsBoolean(string authoredTable, string authored)
            => ws.TryGetTableIndex(Table(authoredTable), out var index) && ws[index].FindColumn(Column(authoredTable, authored)) is { } column
                && ColumnDemandBuilder.Classify(column) == ValueKind.Boolean;

        /// <summary>Resolves a <c>table.column</c> tuple, one segment at a time.</summary>
        internal string TupleColumn(string authored)
        {
            var (table, column) = IdentifierNormalizer.SplitTableAndColumn(authored);
            // Without both a table and a column segment, the tuple cannot be bound, so it passes
            // through as authored instead of producing a malformed "x." form.
            return table.Length == 0 || column.Length == 0 ? authored : $"{Table(table)}.{Column(table, column)}";
        }

        private string ResolveTable(string name)
        {
            var result = _resolver.Value.Resolve(name);
            // The candidate list is built before the switch because both ambiguity messages use
            // it.
            var candidates = string.Join(", ", result.Candidates.Select(t => t.Object));
            switch (result.Kind)
            {
                case TableNameMatchKind.Bound:
                    // Bound is taken to carry its match first in Candidates.
                    return result.Candidates[0].Object;
                case TableNameMatchKind.AmbiguousQuoting:
                    ctx.Errors.Add($"table '{name}' is ambiguous: it matches {result.Candidates.Count} compiled objects that differ "
                        + $"only in identifier quoting ({candidates}). Use the exact spelling from the compiled state.");
                    return name;
                case TableNameMatchKind.AmbiguousSuffix:
                    ctx.Errors.Add($"table '{name}' is ambiguous: it matches {result.Candidates.Count} compiled tables "
                        + $"({candidates}). Qualify it fully, as the compiled state spells it.");
                    return name;
                // No match is silent here; a name that cannot be resolved passes through for later
                // stages to handle.
                default:
                    return name;
            }
        }
    }
}
