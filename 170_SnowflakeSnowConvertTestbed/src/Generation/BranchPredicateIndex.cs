using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The captured branch predicates, keyed by global branch id, each projectable onto a
/// candidate table's own columns.
/// </summary>
internal sealed class BranchPredicateIndex
{
    /// <summary>
    /// Ordinal keys, so branch ids that differ only in case stay distinct.
    /// </summary>
    private readonly Dictionary<string, ExprState> _byBranchId = new(StringComparer.Ordinal);

    public BranchPredicateIndex(TestbedState state)
    {
        // Only objects that expose branches contribute, and a branch without a captured predicate
        // is left out, so ForTable returns null for it.
        foreach (var source in state.GetObjects().OfType<ITestbedBranchSource>())
        {
            foreach (var branch in source.Branches)
            {
                // TryAdd keeps the first predicate seen for a global id, and a later duplicate is
                // ignored instead of throwing.
                if (branch.Predicate is { } predicate)
                    _byBranchId.TryAdd(source.BranchGlobalId(branch.BranchId), predicate);
            }
        }
    }

    /// <summary>
    /// The branch's predicate projected onto <paramref name="table"/>: every comparison
    /// atom whose column belongs to the table and resolves to a declared one remains,
    /// every other one becomes opaque.
    /// </summary>
    public ExprState ForTable(
        string branchId,
        string table,
        IReadOnlyDictionary<string, int> indexByName)
    {
        // An unknown branch id yields null rather than an opaque node.
        if (!_byBranchId.TryGetValue(branchId, out var root))
            return null;
        return Project(root, IdentifierNormalizer.SplitQualifiedName(table), indexByName);
    }

    private static ExprState Project(
        ExprState node,
        IReadOnlyList<string> tableParts,
        IReadOnlyDictionary<string, int> indexByName)
    {
        // The connective keeps its operator while its arms project independently.
        if (node.Op is "and" or "or")
        {
            // A connective with null arms projects to an empty list, which keeps the "and"/"or"
            // shape without failing.
            return node with { Args = (node.Args ?? Array.Empty<ExprState>()).Select(child => Project(child, tableParts, indexByName)).ToList() };
        }

        // Anything that is not a comparison, including literals and opaque nodes, passes through
        // unchanged.
        if (node.GetCategory() != ExprCategory.Comparison)
            return node;

        var kept = new List<ExprState>(node.Args?.Count ?? 0);
        var columns = new List<ExprState>();
        foreach (var child in node.Args ?? Array.Empty<ExprState>())
        {
            // Non-column operands are kept as they are.
            if (child.Op != "col")
            {
                kept.Add(child);
                continue;
            }

            // A single foreign or undeclared column makes the whole comparison opaque, even when
            // its other operands do belong to the table.
            var own = OwnColumn(child.Column, tableParts, indexByName);
            if (own is null)
                return new ExprState { Op = "opaque" };
            // The operand is rewritten to the declared column name, so later lookups by
            // indexByName succeed.
            var bound = child with { Column = own };
            kept.Add(bound);
            columns.Add(new ExprState { Op = "IS NOT NULL", Args = [bound] });
        }

        var comparison = node with { Args = kept };
        // Each bound column is required `IS NOT NULL` beside the comparison, so a NULL row
        // falsifies the predicate. NULL-tolerant operators are excluded because their NULL
        // case is the satisfying one.
        if (columns.Count == 0 || ReadsNullAsAValue(node.Op))
            return comparison;
        // For example, a > 5 becomes (a IS NOT NULL) and (a > 5), and a comparison over two
        // columns adds two null guards ahead of it.
        return new ExprState { Op = "and", Args = columns.Append(comparison).ToArray() };
    }

    private static bool ReadsNullAsAValue(string op) =>
        PredicateOperators.Normalize(op) is "IS NULL" or "IS NOT NULL";

    /// <summary>
    /// The candidate table's declared column a reference names FROM that table
    /// (<c>table.column</c>, suffix-matched), or null when it points at a DIFFERENT table
    /// or names no declared column. Such an atom must not ride along as the named table's
    /// column -- it would tag one table's credits with another table's rows -- so the
    /// caller makes it opaque.
    /// </summary>
    private static string OwnColumn(
        string qualified,
        IReadOnlyList<string> tableParts,
        IReadOnlyDictionary<string, int> indexByName)
    {
        if (qualified == null)
            return null;
        var (owner, column) = IdentifierNormalizer.SplitTableAndColumn(qualified);
        // An unqualified reference has an empty owner and is rejected, because the table it
        // belongs to cannot be proven.
        if (owner.Length == 0 ||
            !IdentifierNormalizer.SameTableBySuffix(
                IdentifierNormalizer.SplitQualifiedName(owner), tableParts))
            return null;
        // An exact name is used as it stands, and only a miss falls back to the binder. The
        // binder's result is checked again because it may return a name that is not declared.
        var bound = indexByName.ContainsKey(column)
            ? column
            : DeclaredColumnBinder.Bind(indexByName.Keys, column);
        return indexByName.ContainsKey(bound) ? bound : null;
    }
}
