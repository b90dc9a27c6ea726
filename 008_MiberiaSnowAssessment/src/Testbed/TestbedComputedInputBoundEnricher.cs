/*
 * Collects value bounds for table columns from the routines those columns are passed to, then adds
 * the bounds to each column's check predicate. Prepare scans every mining record once, keeping
 * column-kind call arguments whose callee and parameter can be resolved. It stores the matching
 * ranges under a case-insensitive table-and-column key. The resulting map is handed to an
 * Enrichment, which is shared by every Enrich call. Enrich looks up each non-computed column and
 * conjoins sorted, deduplicated bound atoms after any existing check.
 */
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Adds a column's bounds from the value ranges of the routine parameter the column is passed to
/// at a column call: each range's low and high become <c>col &gt;= 'low'</c> and
/// <c>col &lt;= 'high'</c> atoms, conjoined with the column's existing check predicate.
/// Only ranges on exactly that one parameter, without unit or diagnostic, and matching the
/// column's kind (date or numeric) contribute. Computed columns are left unchanged.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedComputedInputBoundEnricher : ITestbedTableEnricher
{
    /// <summary>
    /// The same operator string is used in the atom's text and in its predicate node, so the two
    /// stay consistent.
    /// </summary>
    private const string GreaterOrEqual = ">=";
    private const string LessOrEqual = "<=";

    private readonly ITestbedCallArgumentIndex callArguments;

    [System.ComponentModel.Composition.ImportingConstructor]
    public TestbedComputedInputBoundEnricher(ITestbedCallArgumentIndex callArguments)
    {
        this.callArguments = callArguments;
    }

    public int Order => 6;

    /// <summary>
    /// Collect runs once here, and the map it builds is reused for every table enriched afterwards.
    /// </summary>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs)
        => new Enrichment(Collect(inputs.AllRecords));

    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ParameterRangeRecord>> Collect(
        System.Collections.Generic.IReadOnlyDictionary<string, MiningObjectRecord> allRecords)
    {
        // Keys are compared ignoring case, so Bound's lookup with
        // TestbedIdentity.ColumnKey(table.Object, column.Name) matches call keys that differ only
        // in casing.
        var bounds = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ParameterRangeRecord>>(
            System.StringComparer.OrdinalIgnoreCase);

        foreach (var record in allRecords.Values)
        {
            foreach (var call in record.CallArguments)
            {
                // The match is ordinal, so only the exact lowercase kind "column" passes.
                if (!string.Equals(call.ArgumentKind, "column", System.StringComparison.Ordinal))
                    continue;
                if (string.IsNullOrEmpty(call.Table) || string.IsNullOrEmpty(call.Column))
                    continue;
                var calleeFqn = callArguments.ResolveCallee(call.TargetProcedure);
                // A call whose target cannot be resolved, or whose resolved name has no record,
                // contributes nothing.
                if (calleeFqn == null || !allRecords.TryGetValue(calleeFqn, out var callee))
                    continue;
                var parameter = ParameterOf(call, callee);
                if (parameter == null)
                    continue;

                var columnKey = TestbedIdentity.ColumnKey(call.Table, call.Column);
                // The same range can be added several times when many calls pass this column;
                // Bound later removes the repeats by atom text.
                foreach (var range in callee.ParameterRanges)
                {
                    if (!IsAbsoluteBoundOn(range, parameter))
                        continue;
                    if (!bounds.TryGetValue(columnKey, out var list))
                    {
                        list = new System.Collections.Generic.List<ParameterRangeRecord>();
                        bounds[columnKey] = list;
                    }
                    list.Add(range);
                }
            }
        }

        return bounds;
    }

    private static string? ParameterOf(CallArgumentRef call, MiningObjectRecord callee)
    {
        // A named argument wins over its position.
        if (!string.IsNullOrEmpty(call.ParameterName))
            return call.ParameterName;
        var parameters = callee.Parameters;
        // A missing parameter list or an out-of-range index yields null, and the call is skipped.
        // For example, index 2 against two parameters gives null.
        if (call.PositionalIndex is { } index && parameters is not null
            && index >= 0 && index < parameters.Count)
        {
            return parameters[index].Name;
        }
        return null;
    }

    private static bool IsAbsoluteBoundOn(ParameterRangeRecord range, string parameter)
    {
        // Only ranges naming exactly one variable, with no unit or diagnostic and at least one
        // endpoint, count as absolute bounds.
        if (range.Diagnostic != null || range.Unit != null || range.Names.Count != 1)
            return false;
        if (range.Low == null && range.High == null)
            return false;
        return string.Equals(TestbedVariableNames.Normalize(range.Names[0]),
                             TestbedVariableNames.Normalize(parameter),
                             System.StringComparison.OrdinalIgnoreCase);
    }

    private sealed class Enrichment : ITestbedTableEnrichment
    {
        private readonly System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<ParameterRangeRecord>> bounds;

        public Enrichment(System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<ParameterRangeRecord>> bounds)
        {
            this.bounds = bounds;
        }

        public TestbedTable Enrich(TestbedTable table)
        {
            // With no bounds collected, the same table instance is returned unchanged.
            if (bounds.Count == 0)
                return table;
            var self = table.Object;
            return table with
            {
                Columns = table.Columns.Select(column => Bound(self, column)).ToList(),
            };
        }

        private TestbedColumn Bound(string self, TestbedColumn column)
        {
            // A null IsComputed is treated as not computed.
            if (column.IsComputed ?? false)
                return column;
            if (!bounds.TryGetValue(TestbedIdentity.ColumnKey(self, column.Name), out var ranges))
                return column;

            // Ordering makes the output independent of record order. The ordinal comparison puts a
            // null Low first and sorts "10" before "9".
            var atoms = ranges
                .Where(range => IsOfKind(column, range.Kind))
                .OrderBy(range => range.Low, System.StringComparer.Ordinal)
                .ThenBy(range => range.High, System.StringComparer.Ordinal)
                .SelectMany(range => Atoms(column.Name, range))
                .DistinctBy(atom => atom.Text, System.StringComparer.Ordinal)
                .ToList();
            if (atoms.Count == 0)
                return column;

            var texts = new System.Collections.Generic.List<string>();
            var roots = new System.Collections.Generic.List<Snowflake.SnowConvert.Testbed.Contracts.PredicateNode>();
            // The existing check comes first. Its Raw text is kept even when it has no Root, so
            // texts and roots can differ in count.
            if (column.CheckPredicate is { } check)
            {
                texts.Add(check.Raw);
                if (check.Root is { } checkRoot)
                    roots.Add(checkRoot);
            }
            texts.AddRange(atoms.Select(atom => atom.Text));
            roots.AddRange(atoms.Select(atom => atom.Node));

            // Two or more parts are each parenthesised. For example, the check "x > 0" plus one
            // bound gives "(x > 0) AND (x >= '1')".
            var text = texts.Count == 1
                ? texts[0]
                : string.Join(" AND ", texts.Select(text => "(" + text + ")"));
            // A lone root is used as is, for example when the existing check had text but no root.
            var root = roots.Count == 1
                ? roots[0]
                : Snowflake.SnowConvert.Testbed.Contracts.PredicateNode.Connective("and", roots);

            // The existing check's diagnostics are carried over to the new predicate.
            return column with
            {
                CheckPredicate = new Snowflake.SnowConvert.Testbed.Contracts.PredicateDecomposition(
                    text, root, column.CheckPredicate?.Diagnostics),
            };
        }

        /// <summary>
        /// A date range fits only date columns not flagged as time; any kind other than "date" or
        /// "numeric" never matches.
        /// </summary>
        private static bool IsOfKind(TestbedColumn column, string kind)
            => kind switch
            {
                "date" => column.IsDate && column.IsTime != true,
                "numeric" => column.IsNumber,
                _ => false,
            };

        private static System.Collections.Generic.IEnumerable<(string Text, Snowflake.SnowConvert.Testbed.Contracts.PredicateNode Node)> Atoms(
            string column, ParameterRangeRecord range)
        {
            // The text quotes the bound even for numeric columns, while the atom node receives the
            // unquoted value.
            if (range.Low is { } low)
                yield return ($"{column} {GreaterOrEqual} '{low}'", Snowflake.SnowConvert.Testbed.Contracts.PredicateNode.Atom([column], GreaterOrEqual, [low]));
            if (range.High is { } high)
                yield return ($"{column} {LessOrEqual} '{high}'", Snowflake.SnowConvert.Testbed.Contracts.PredicateNode.Atom([column], LessOrEqual, [high]));
        }
    }
}
