/*
 * Turns one mined object's record from an optionally imported store into a TestbedQuerySurface
 * whose every list has a fixed order, so the same record always yields the same output. Build
 * reads the record and hands each collection to a private helper, and each helper returns null
 * when its source collection is empty. Most helpers drop duplicates the same way: group under a
 * case-insensitive key, keep the first item of each group, then sort again by the record's own
 * fields. Join-edge and semi/anti endpoints are first rewritten through SourceObjectIdentities,
 * and one InsertDerivationVariableInliner is shared by all insert targets of a single call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Exported for composition; the store import allows a default, so the builder composes even when
/// no ITestbedMiningStore is available.
/// </summary>
[Export(typeof(ITestbedQuerySurfaceBuilder))]
public sealed class TestbedQuerySurfaceBuilder : ITestbedQuerySurfaceBuilder
{
    /// <summary>
    /// May be null when composition supplied no store, in which case Build returns null for every
    /// id.
    /// </summary>
    private readonly ITestbedMiningStore store;

    [ImportingConstructor]
    public TestbedQuerySurfaceBuilder([Import(AllowDefault = true)] ITestbedMiningStore store = null)
    {
        this.store = store;
    }

    /// <summary>
    /// Returns null when there is no store, the id is unknown or the record is empty; otherwise
    /// each list is deduplicated and ordered so repeated builds of one record compare equal.
    /// </summary>
    public TestbedQuerySurface Build(string objectId)
    {
        if (store == null || !store.TryGet(objectId, out var record) || record.IsEmpty)
        {
            return null;
        }

        // Sorting by the JSON form first makes the choice within each group predictable: GroupBy
        // keeps source order inside a group, so among predicates whose keys differ only in letter
        // case, the one whose serialization sorts lowest wins. The final ContentKey tie-break
        // covers fields the sort skips, such as DependsOn.
        var predicates = record.ConstantPredicates
            .OrderBy(p => ContentKey(p), StringComparer.Ordinal)
            .GroupBy(PredicateKey, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .OrderBy(p => p.Table, StringComparer.Ordinal)
            .ThenBy(p => p.Column, StringComparer.Ordinal)
            .ThenBy(p => p.Operator, StringComparer.Ordinal)
            .ThenBy(p => string.Join(",", p.Values), StringComparer.Ordinal)
            .ThenBy(p => p.ValueKind, StringComparer.Ordinal)
            .ThenBy(LatestOfKey, StringComparer.Ordinal)
            .ThenBy(p => ContentKey(p), StringComparer.Ordinal)
            .ToList();
        // Materialized once because IsAntiEdge scans the filters again for every edge.
        var nullFilters = record.NullFilters.ToList();
        // Inside the with-expression, edge is still the unmodified record, so IsAntiEdge and
        // ColumnDefinitionsFor see the mined table names, not the resolved identities. Definitions
        // already on the edge are kept. All of this runs before grouping, because CanonicalEdgeKey
        // includes IsAnti and the definitions.
        var edges = record.JoinEdges
            .Select(edge => edge with
            {
                LeftTable = ResolveObjectIdentity(edge.LeftTable, record),
                RightTable = ResolveObjectIdentity(edge.RightTable, record),
                IsAnti = IsAntiEdge(edge, nullFilters),
                LeftColumnDefinitions = edge.LeftColumnDefinitions ?? ColumnDefinitionsFor(edge.LeftTable, edge.LeftColumns, record),
                RightColumnDefinitions = edge.RightColumnDefinitions ?? ColumnDefinitionsFor(edge.RightTable, edge.RightColumns, record)
            })
            .OrderBy(e => ContentKey(e), StringComparer.Ordinal)
            .GroupBy(CanonicalEdgeKey, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .OrderBy(e => e.LeftTable, StringComparer.Ordinal)
            .ThenBy(e => e.RightTable, StringComparer.Ordinal)
            .ThenBy(e => e.JoinType, StringComparer.Ordinal)
            .ThenBy(e => e.IsAnti)
            .ThenBy(e => ContentKey(e), StringComparer.Ordinal)
            .ToList();
        // Same sort, group and keep-first pattern as predicates. AssignmentKey includes DependsOn,
        // which the final sort leaves to the ContentKey tie-break.
        var assignments = record.Assignments
            .OrderBy(a => ContentKey(a), StringComparer.Ordinal)
            .GroupBy(AssignmentKey, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .OrderBy(a => a.Table, StringComparer.Ordinal)
            .ThenBy(a => a.Column, StringComparer.Ordinal)
            .ThenBy(a => a.Value, StringComparer.Ordinal)
            .ThenBy(a => a.ValueKind, StringComparer.Ordinal)
            .ThenBy(a => a.SourceTable, StringComparer.Ordinal)
            .ThenBy(a => a.SourceColumn, StringComparer.Ordinal)
            .ThenBy(a => ContentKey(a), StringComparer.Ordinal)
            .ToList();
        // Names are resolved before keying, so two endpoints that map to the same identity
        // collapse. There is no JSON pre-sort here, so the survivor of each group is the first in
        // record order.
        var semiAnti = record.SemiAnti
            .Select(s => s with
            {
                Table = ResolveObjectIdentity(s.Table, record),
                ChildTable = ResolveObjectIdentity(s.ChildTable, record),
                ParentTable = ResolveObjectIdentity(s.ParentTable, record)
            })
            .GroupBy(SemiAntiKey, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .OrderBy(s => s.Kind, StringComparer.Ordinal)
            .ThenBy(s => s.Table, StringComparer.Ordinal)
            .ThenBy(s => string.Join(",", s.Columns), StringComparer.Ordinal)
            .ThenBy(s => s.ChildTable, StringComparer.Ordinal)
            .ThenBy(s => string.Join(",", s.ChildColumns ?? Array.Empty<string>()), StringComparer.Ordinal)
            .ThenBy(s => s.ParentTable, StringComparer.Ordinal)
            .ThenBy(s => string.Join(",", s.ParentColumns ?? Array.Empty<string>()), StringComparer.Ordinal)
            .ToList();
        // Branches are not deduplicated, only ordered by line, then predicate text, then id.
        var branches = record.Branches
            .OrderBy(branch => branch.Line)
            .ThenBy(branch => branch.PredicateText, StringComparer.Ordinal)
            .ThenBy(branch => branch.BranchId)
            .ToList();
        // Built once and used for both the name list and the definitions argument, so the two
        // always agree.
        var derivedColumnDefinitions = BuildDerivedColumnDefinitions(record);
        // Arguments are positional and must follow the constructor's parameter order.
        return new TestbedQuerySurface(
            branches,
            predicates,
            edges,
            assignments,
            semiAnti,
            BuildDerivedColumnNames(derivedColumnDefinitions),
            BuildInsertTargets(record),
            derivedColumnDefinitions,
            BuildInputFiles(record),
            BuildKeyUsages(record),
            BuildJsonSources(record),
            BuildHttpRequests(record),
            BuildScriptInputFiles(record));
    }

    /// <summary>
    /// Keeps one source per Object, compared case-insensitively. The pre-sort picks the survivor:
    /// lowest FilePath, then RootPath, then fewest columns. For example, two "orders" sources with
    /// the same paths and 3 and 5 columns keep the 3-column one.
    /// </summary>
    private static IReadOnlyList<TestbedJsonSource> BuildJsonSources(MiningObjectRecord record)
    {
        if (record.JsonSources.IsEmpty)
        {
            return null;
        }

        return record.JsonSources
            .OrderBy(source => source.FilePath, StringComparer.Ordinal)
            .ThenBy(source => source.RootPath, StringComparer.Ordinal)
            .ThenBy(source => source.Columns.Count)
            .GroupBy(source => source.Object, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .OrderBy(source => source.Object, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// One request per Task, Method and UrlExpression, compared case-insensitively; within a group
    /// the lowest UrlTemplate, then ResponseFile, is kept.
    /// </summary>
    private static IReadOnlyList<TestbedHttpRequest> BuildHttpRequests(MiningObjectRecord record)
    {
        if (record.HttpRequests.IsEmpty)
        {
            return null;
        }

        return record.HttpRequests
            .OrderBy(request => request.UrlTemplate, StringComparer.Ordinal)
            .ThenBy(request => request.ResponseFile, StringComparer.Ordinal)
            .GroupBy(request =>
            {
                // The separator keeps adjacent fields from merging, so ("a","bc") and ("ab","c")
                // produce different keys.
                const string separator = "\x1";
                return string.Join(separator, request.Task, request.Method, request.UrlExpression);
            }, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .OrderBy(request => request.Task, StringComparer.Ordinal)
            .ThenBy(request => request.Method, StringComparer.Ordinal)
            .ThenBy(request => request.UrlExpression, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Unlike the other helpers, this one picks the survivor inside each group with an ordinal sort
    /// that also looks at Folder. It then orders the result case-insensitively, so "Load" and
    /// "extract" sort as if both were lower case.
    /// </summary>
    private static IReadOnlyList<TestbedScriptInputFile> BuildScriptInputFiles(MiningObjectRecord record)
    {
        if (record.ScriptInputFiles.IsEmpty)
        {
            return null;
        }

        return record.ScriptInputFiles
            .GroupBy(file =>
            {
                const string separator = "\x1";
                return string.Join(separator,
                    file.Task,
                    file.FolderExpression,
                    file.FilePattern,
                    file.FileNameSuffix);
            }, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.OrderBy(file => file.Task, StringComparer.Ordinal)
                .ThenBy(file => file.FolderExpression, StringComparer.Ordinal)
                .ThenBy(file => file.FilePattern, StringComparer.Ordinal)
                .ThenBy(file => file.FileNameSuffix, StringComparer.Ordinal)
                .ThenBy(file => file.Folder, StringComparer.Ordinal)
                .First())
            .OrderBy(file => file.Task, StringComparer.OrdinalIgnoreCase)
            .ThenBy(file => file.FolderExpression, StringComparer.OrdinalIgnoreCase)
            .ThenBy(file => file.FilePattern, StringComparer.OrdinalIgnoreCase)
            .ThenBy(file => file.FileNameSuffix, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// The survivor of each key is the first usage in record order, since nothing is sorted before
    /// grouping.
    /// </summary>
    private static IReadOnlyList<TestbedKeyUsage> BuildKeyUsages(MiningObjectRecord record)
    {
        if (record.KeyUsages.IsEmpty)
        {
            return null;
        }

        return record.KeyUsages
            .GroupBy(KeyUsageKey, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .OrderBy(usage => usage.Table, StringComparer.Ordinal)
            .ThenBy(usage => usage.Kind, StringComparer.Ordinal)
            .ThenBy(usage => string.Join(",", usage.Columns), StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Columns keep their given order, so a key on (a,b) and one on (b,a) count as different
    /// usages.
    /// </summary>
    private static string KeyUsageKey(TestbedKeyUsage usage)
    {
        const string separator = "\x1";
        return string.Join(separator, usage.Table, usage.Kind, string.Join(",", usage.Columns));
    }

    /// <summary>
    /// The key includes ConnectionManagerName but the sort does not, so two files that differ only
    /// there both survive, and OrderBy's stable sort leaves them in record order.
    /// </summary>
    private static IReadOnlyList<TestbedInputFile> BuildInputFiles(MiningObjectRecord record)
    {
        if (record.InputFiles.IsEmpty)
        {
            return null;
        }

        return record.InputFiles
            .GroupBy(InputFileKey, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .OrderBy(file => file.Task, StringComparer.Ordinal)
            .ThenBy(file => file.Kind, StringComparer.Ordinal)
            .ThenBy(file => file.SourcePath, StringComparer.Ordinal)
            .ThenBy(file => file.FileName, StringComparer.Ordinal)
            .ToList();
    }

    private static string InputFileKey(TestbedInputFile file)
    {
        const string separator = "\x1";
        return string.Join(separator,
            file.Task,
            file.Kind,
            file.ConnectionManagerName,
            file.SourcePath,
            file.FileName);
    }

    /// <summary>
    /// Grouped with ordinal, case-sensitive comparison, unlike the other collections, so "Amount"
    /// and "amount" stay separate definitions.
    /// </summary>
    private static IReadOnlyList<DerivedColumnRecord> BuildDerivedColumnDefinitions(MiningObjectRecord record)
    {
        if (record.DerivedColumns.IsEmpty)
        {
            return null;
        }

        return record.DerivedColumns
            .GroupBy(DerivedColumnKey, StringComparer.Ordinal)
            .Select(g => g.First())
            .OrderBy(d => d.Name, StringComparer.Ordinal)
            .ThenBy(d => d.Mode, StringComparer.Ordinal)
            .ThenBy(d => d.Expression, StringComparer.Ordinal)
            .ThenBy(d => d.Table, StringComparer.Ordinal)
            .ThenBy(d => d.Type, StringComparer.Ordinal)
            .ThenBy(d => d.SourceType, StringComparer.Ordinal)
            .ThenBy(d => d.Precision)
            .ThenBy(d => d.Scale)
            .ThenBy(InputsSignature, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Only definitions whose Mode is exactly "add" contribute names. They keep the Name order of
    /// the definitions, repeats are dropped, and null is returned when none qualify.
    /// </summary>
    private static IReadOnlyList<string> BuildDerivedColumnNames(IReadOnlyList<DerivedColumnRecord> definitions)
    {
        if (definitions == null)
        {
            return null;
        }

        var names = definitions
            .Where(d => string.Equals(d.Mode, "add", StringComparison.Ordinal))
            .Select(d => d.Name)
            .Distinct(StringComparer.Ordinal)
            .ToList();
        return names.Count == 0 ? null : names;
    }

    /// <summary>
    /// One <see cref="InsertTargetRecord"/> per target table named by any column mapping, column role or
    /// derivation, with the column metadata grouped into <see cref="InsertTargetRecord.StatementConstantColumns"/> /
    /// <see cref="InsertTargetRecord.GroupByColumns"/> and the resolved
    /// <see cref="InsertTargetRecord.Derivations"/>. Column mappings are indexed by table name first.
    /// </summary>
    private static IReadOnlyList<InsertTargetRecord> BuildInsertTargets(MiningObjectRecord record)
    {
        // Null only when all three sources are empty; any one of them is enough to produce
        // targets.
        if (record.InsertTargetColumns.IsEmpty &&
            record.InsertTargetColumnRoles.IsEmpty &&
            record.InsertTargetDerivations.IsEmpty)
        {
            return null;
        }

        // A table that appears only in roles or derivations gets an empty sequence from the
        // lookup, so its mapping list is empty rather than null.
        var mappingsByTarget = record.InsertTargetColumns
            .ToLookup(origin => origin.TargetTable, StringComparer.OrdinalIgnoreCase);
        // Collects target tables from mappings, then roles, then derivations. Distinct keeps the
        // first spelling it meets, so the casing used in mappings takes precedence.
        var targetTables = record.InsertTargetColumns.Select(origin => origin.TargetTable)
            .Concat(record.InsertTargetColumnRoles.Select(role => role.TargetTable))
            .Concat(record.InsertTargetDerivations.Select(derivation => derivation.TargetTable))
            .Distinct(StringComparer.OrdinalIgnoreCase);

        // Created once per call and shared by every target table's derivations.
        var inliner = new InsertDerivationVariableInliner(record);
        // Mappings are deduplicated per table, then ordered by mined Ordinal, with source table
        // and column breaking ties.
        return targetTables
            .Select(targetTable => new InsertTargetRecord(
                targetTable,
                mappingsByTarget[targetTable]
                    .GroupBy(InsertColumnKey, StringComparer.OrdinalIgnoreCase)
                    .Select(duplicates => duplicates.First())
                    .OrderBy(origin => origin.Ordinal)
                    .ThenBy(origin => origin.SourceTable, StringComparer.Ordinal)
                    .ThenBy(origin => origin.SourceColumn, StringComparer.Ordinal)
                    .Select(origin => new InsertColumnMapping(
                        origin.TargetColumn,
                        origin.SourceTable,
                        origin.SourceColumn,
                        origin.CarriesWidth,
                        origin.CarriesIdentity))
                    .ToList())
            {
                // Roles and derivations are matched to the target name case-insensitively, so a
                // spelling difference from the chosen name still matches.
                StatementConstantColumns = RoleColumns(record, targetTable, InsertColumnRole.StatementConstant),
                GroupByColumns = RoleColumns(record, targetTable, InsertColumnRole.GroupBy),
                Derivations = Derivations(record, targetTable, inliner)
            })
            .OrderBy(target => target.TargetTable, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Returns the columns holding one role for one table, or null when there are none. Each column
    /// is placed by its lowest ordinal: if column X appears with ordinals 5 and 2, it is listed
    /// once, at position 2.
    /// </summary>
    private static IReadOnlyList<string> RoleColumns(
        MiningObjectRecord record,
        string targetTable,
        InsertColumnRole role)
    {
        var columns = record.InsertTargetColumnRoles
            .Where(entry =>
                string.Equals(entry.TargetTable, targetTable, StringComparison.OrdinalIgnoreCase) &&
                entry.Role == role)
            // Keep the lowest-ordinal entry per column.
            .GroupBy(entry => entry.TargetColumn, StringComparer.OrdinalIgnoreCase)
            .Select(columnEntries => columnEntries.OrderBy(entry => entry.Ordinal).First())
            .OrderBy(entry => entry.Ordinal)
            .ThenBy(entry => entry.TargetColumn, StringComparer.Ordinal)
            .Select(entry => entry.TargetColumn)
            .ToList();
        return columns.Count == 0 ? null : columns;
    }

    private static IReadOnlyList<InsertColumnDerivation> Derivations(
        MiningObjectRecord record,
        string targetTable,
        InsertDerivationVariableInliner inliner)
    {
        // Sorting before grouping decides which duplicate survives: the lowest mined ordinal, then
        // target column, then key. Because the key is taken from the inlined derivation, two mined
        // entries that inline to the same expression collapse into one.
        var derivations = record.InsertTargetDerivations
            .Where(derivation => string.Equals(derivation.TargetTable, targetTable, StringComparison.OrdinalIgnoreCase))
            .Select(derivation => Keyed(derivation, inliner))
            .OrderBy(entry => entry.Ordinal)
            .ThenBy(entry => entry.Derivation.TargetColumn, StringComparer.Ordinal)
            .ThenBy(entry => entry.Key, StringComparer.Ordinal)
            .GroupBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(duplicates => duplicates.First().Derivation)
            .ToList();
        return derivations.Count == 0 ? null : derivations;
    }

    /// <summary>
    /// Carries the mined Ordinal alongside the inlined result so that Derivations can sort by it
    /// after inlining.
    /// </summary>
    private static (int Ordinal, InsertColumnDerivation Derivation, string Key) Keyed(
        InsertColumnDerivationRecord mined,
        InsertDerivationVariableInliner inliner)
    {
        var derivation = inliner.Inline(mined);
        return (mined.Ordinal, derivation, DerivationKey(derivation));
    }

    /// <summary>
    /// Pipe-joined; the expression tree goes through NodeKey, so free-form text inside it cannot
    /// shift the boundaries between fields.
    /// </summary>
    private static string DerivationKey(InsertColumnDerivation derivation)
    {
        const string separator = "|";
        return string.Join(separator,
            derivation.TargetColumn,
            derivation.FromColumn,
            NodeKey(derivation.Expression),
            derivation.Unevaluable);
    }

    /// <summary>
    /// Encodes a node and its arguments recursively. A node with Kind "col", Column "id", all other
    /// fields null and no arguments becomes "(3:col|-|-|2:id|-|-|-|-|)". A null node is "()", and
    /// null Args count as none.
    /// </summary>
    private static string NodeKey(ValueNode node)
    {
        if (node is null)
        {
            return "()";
        }

        var fields = KeyField(node.Kind) + KeyField(node.Fn) + KeyField(node.Canonical) + KeyField(node.Column)
            + KeyField(node.Literal) + KeyField(node.Parameter) + KeyField(node.Type) + KeyField(node.Text);
        return "(" + fields + string.Concat((node.Args ?? Array.Empty<ValueNode>()).Select(NodeKey)) + ")";
    }

    /// <summary>Length-prefixed encoding: unambiguous no matter what characters the text carries,
    /// unlike a delimiter join. <c>-</c> distinguishes an absent field from an empty one.</summary>
    private static string KeyField(string text) =>
        text is null ? "-|" : $"{text.Length}:{text}|";

    /// <summary>
    /// Keys one <c>(target column, source table, source column)</c> mapping; duplicates under this key
    /// collapse to the first one.
    /// </summary>
    private static string InsertColumnKey(InsertColumnOriginRecord origin)
    {
        const string separator = "|";
        return string.Join(separator, origin.TargetColumn, origin.SourceTable, origin.SourceColumn);
    }

    /// <summary>
    /// Values and DependsOn are comma-joined in their given order, so reordered lists give
    /// different keys. A null DependsOn keys the same as an empty one.
    /// </summary>
    private static string PredicateKey(ConstantPredicateRecord predicate)
    {
        const string separator = "|";
        return string.Join(separator,
            predicate.Table,
            predicate.Column,
            predicate.Operator,
            string.Join(",", predicate.Values),
            predicate.ValueKind,
            string.Join(",", predicate.DependsOn ?? Array.Empty<string>()),
            LatestOfKey(predicate));
    }

    /// <summary>
    /// Serializes with System.Text.Json under the static type T. It is used only to order items, so
    /// that grouping keeps a predictable first item and equal sort fields still break ties.
    /// </summary>
    private static string ContentKey<T>(T minedRecord) =>
        System.Text.Json.JsonSerializer.Serialize(minedRecord);

    /// <summary>
    /// Absent LatestOf becomes the empty string, which sorts before any serialized value.
    /// </summary>
    private static string LatestOfKey(ConstantPredicateRecord predicate) =>
        predicate.LatestOf is null
            ? string.Empty
            : System.Text.Json.JsonSerializer.Serialize(predicate.LatestOf);

    /// <summary>
    /// Precision and Scale are formatted with the invariant culture, and a null one becomes an
    /// empty field. For example, precision 10 with no scale gives "...|10||" followed by the inputs
    /// signature.
    /// </summary>
    private static string DerivedColumnKey(DerivedColumnRecord derived)
    {
        const string separator = "|";
        return string.Join(separator,
            derived.Name,
            derived.Mode,
            derived.Expression,
            derived.Table,
            derived.Type,
            derived.SourceType,
            derived.Precision?.ToString(System.Globalization.CultureInfo.InvariantCulture),
            derived.Scale?.ToString(System.Globalization.CultureInfo.InvariantCulture),
            InputsSignature(derived));
    }

    /// <summary>
    /// Renders inputs as "table.column" pairs, such as "t.a,t.b". A null list gives the same empty
    /// signature as an empty one.
    /// </summary>
    private static string InputsSignature(DerivedColumnRecord derived)
    {
        if (derived.Inputs == null)
        {
            return string.Empty;
        }
        return string.Join(",", derived.Inputs.Select(input => $"{input.Table}.{input.Column}"));
    }

    private static string AssignmentKey(AssignmentRecord assignment)
    {
        const string separator = "|";
        return string.Join(separator,
            assignment.Table,
            assignment.Column,
            assignment.Value,
            assignment.ValueKind,
            string.Join(",", assignment.DependsOn ?? Array.Empty<string>()),
            assignment.SourceTable,
            assignment.SourceColumn);
    }

    /// <summary>
    /// Null child or parent column lists key the same as empty ones.
    /// </summary>
    private static string SemiAntiKey(SemiAntiRecord semiAnti)
    {
        const string separator = "|";
        return string.Join(separator,
            semiAnti.Kind,
            semiAnti.Table,
            string.Join(",", semiAnti.Columns),
            semiAnti.ChildTable,
            string.Join(",", semiAnti.ChildColumns ?? Array.Empty<string>()),
            semiAnti.ParentTable,
            string.Join(",", semiAnti.ParentColumns ?? Array.Empty<string>()));
    }

    /// <summary>
    /// Inner joins are never anti. When the edge names null-extended references, it is anti only if
    /// a null filter hits one of those exact instances; otherwise any null filter on either
    /// endpoint table marks it. For example, with reference B as b, a filter on B as b matches but
    /// a filter on B as c does not.
    /// </summary>
    private static bool IsAntiEdge(JoinEdgeRecord edge, IReadOnlyList<TableRef> nullFilters)
    {
        if (string.Equals(edge.JoinType, "inner", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var nullExtendedRefs = edge.NullExtendedRefs;
        if (nullExtendedRefs != null && nullExtendedRefs.Count > 0)
        {
            return nullExtendedRefs.Any(nullExtended =>
                nullFilters.Any(filter => MatchesInstance(nullExtended, filter)));
        }

        return nullFilters.Any(filter =>
            TableEquals(filter.Table, edge.LeftTable) ||
            TableEquals(filter.Table, edge.RightTable));
    }

    /// <summary>
    /// A missing alias on either side acts as a wildcard, so a match then rests on the table alone.
    /// </summary>
    private static bool MatchesInstance(TableRef nullExtended, TableRef filter) =>
        TableEquals(nullExtended.Table, filter.Table)
        && (nullExtended.Alias == null
            || filter.Alias == null
            || string.Equals(nullExtended.Alias, filter.Alias, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// A null or empty left name never matches, not even another empty name.
    /// </summary>
    private static bool TableEquals(string left, string right) =>
        !string.IsNullOrEmpty(left) && string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    private static string CanonicalEdgeKey(JoinEdgeRecord edge)
    {
        // Edge key is order-independent: each side is rendered as table.columns#definitions, and
        // the two sides are joined in case-insensitive ordinal order. A→B and B→A with the same join
        // type and anti flag therefore collapse to one edge.
        var left = $"{edge.LeftTable}.{string.Join(",", edge.LeftColumns)}#{DefinitionKey(edge.LeftColumnDefinitions)}";
        var right = $"{edge.RightTable}.{string.Join(",", edge.RightColumns)}#{DefinitionKey(edge.RightColumnDefinitions)}";
        // Comparison with <= keeps equal sides in their given order. Case-insensitive ordering
        // fits the grouping comparer, so "A.id#" and "a.ID#" produce keys that group together.
        var first = string.Compare(left, right, StringComparison.OrdinalIgnoreCase) <= 0 ? left + "|" + right : right + "|" + left;
        return $"{first}|{edge.JoinType}|{edge.IsAnti}";
    }

    /// <summary>
    /// A null list gives the same empty key as an empty one.
    /// </summary>
    private static string DefinitionKey(IReadOnlyList<ColumnDefinition> definitions) =>
        definitions is null
            ? string.Empty
            : string.Join(",", definitions.Select(definition => definition.Name + "=" + definition.Expression));

    /// <summary>
    /// Maps a source_tables node back to the SourceFileObjectIdentity recorded at population time, so the same
    /// file-derived endpoint is rendered identically across objects. Falls back to the original name for
    /// ordinary table/CTE endpoints.
    /// </summary>
    private static string ResolveObjectIdentity(string endpoint, MiningObjectRecord record)
    {
        // Returns the endpoint unchanged when it is empty, no identities were recorded, or it has
        // no entry.
        if (string.IsNullOrEmpty(endpoint) || record.SourceObjectIdentities.IsEmpty)
        {
            return endpoint;
        }

        return record.SourceObjectIdentities.TryGetValue(endpoint, out var identity) ? identity : endpoint;
    }

    /// <summary>
    /// Reads the definitions for one edge side from the population-time capture. Only endpoints that were genuine
    /// source definitions (source files and SQL tables) were captured — a CTE or subquery simply has no entry, so
    /// it reports null rather than borrowing an unrelated table's column list.
    /// </summary>
    private static IReadOnlyList<ColumnDefinition> ColumnDefinitionsFor(
        string table,
        IReadOnlyList<string> columns,
        MiningObjectRecord record)
    {
        // Returns only the columns that have a captured definition, so the list can be shorter
        // than the column list and does not line up with it by position. For columns [id, name]
        // with only id captured, the result is [definition of id]. Null means nothing was found.
        if (string.IsNullOrEmpty(table) || record.SourceColumnDefinitions.IsEmpty)
        {
            return null;
        }

        List<ColumnDefinition> found = null;
        foreach (var column in columns)
        {
            if (record.SourceColumnDefinitions.TryGetValue(MiningObjectRecord.SourceColumnKey(table, column), out var definition))
            {
                found ??= new List<ColumnDefinition>();
                found.Add(definition);
            }
        }

        return found;
    }
}
