using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>One comparison atom of a branch predicate, resolved to its branch column ref: either a
/// plain comparison, or a comparison under a null-default wrapper, whose default term is kept in
/// NullDefault. RootConjunct is true only where the comparison sits directly under the root
/// predicate's AND spine, never under an OR arm.</summary>
internal sealed record BranchColumnAtom(BranchColumnRefState ColumnRef, ExprState Node, ExprAtomView View,
    string NullDefault, bool RootConjunct)
{
    // Walks both AND and OR arms; a column appearing twice in one predicate yields two atoms.
    // Only comparisons on exactly one known column and no parameters become atoms.
    internal static List<BranchColumnAtom> Collect(ProcedureBranchState branch)
    {
        var atoms = new List<BranchColumnAtom>();
        if (branch.Predicate == null) return atoms;
        var columnLookup = new Dictionary<string, BranchColumnRefState>(System.StringComparer.OrdinalIgnoreCase);
        // The first column ref wins for a table.column key, and keys match case-insensitively.
        foreach (var column in branch.Columns) columnLookup.TryAdd($"{column.Table}.{column.Column}", column);
        Collect(branch.Predicate, columnLookup, atoms, rootConjunct: true);
        return atoms;
    }

    private static void Collect(ExprState node, IReadOnlyDictionary<string, BranchColumnRefState> columnLookup,
        List<BranchColumnAtom> atoms, bool rootConjunct)
    {
        if (node.Op is "and" or "or")
        {
            // Once an OR is crossed, nothing below it is a root conjunct, even inside a nested
            // AND.
            var keepSpine = rootConjunct && node.Op == "and";
            foreach (var arg in node.Args ?? System.Array.Empty<ExprState>())
                Collect(arg, columnLookup, atoms, keepSpine);
            return;
        }

        if (node.GetCategory() != ExprCategory.Comparison) return;
        var view = ExprAtoms.View(node);
        string nullDefault = null;
        if (!view.IsPlain)
        {
            // A non-plain comparison counts only when it unwraps as a null-default atom.
            if (NullDefaultAtom.TryUnwrap(node) is not { } unwrapped) return;
            view = unwrapped.View;
            nullDefault = unwrapped.NullDefault;
        }

        // The atom is kept only for a single column with no parameters whose name matches a branch
        // column's Table.Column key.
        if (view.Parameters.Count > 0 || view.Columns.Count != 1 ||
            !columnLookup.TryGetValue(view.Columns[0], out var column))
            return;
        atoms.Add(new BranchColumnAtom(column, node, view, nullDefault, rootConjunct));
    }
}
