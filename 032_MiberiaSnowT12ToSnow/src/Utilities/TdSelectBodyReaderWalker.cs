using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Traversals of an ANSI SELECT body.
/// </summary>
public static class TdSelectBodyReaderWalker {
    /// <summary>Canonical alias names owned by a SELECT body's direct SqlExprAlias columns.</summary>
    public static HashSet<string> AliasNames(SqlSelectBody body) {
        // Canonicalized under the same comparer so differently quoted or cased spellings collapse
        // to one alias.
        var aliases = new HashSet<string>(TdIdentifierComparer.Instance);
        foreach (var column in body.Columns) {
            if (column is SqlExprAliasBase aliased)
                aliases.Add(TdIdentifierComparer.Canonicalize(aliased.GetAliasName()));
        }
        return aliases;
    }

    public static bool TryWalk(SqlSelectBody body, Func<Compound, List<Compound>, bool?> visit)
        => TryWalk(body, -1, visit);

    /// <summary>
    /// Depth-first walk of a SELECT body's columns, except the skipped one, and its clauses.
    /// The visit delegate returns null to descend into a node, true to skip its subtree,
    /// or false to stop the walk. Returns false only when the visit delegate does.
    /// </summary>
    public static bool TryWalk(SqlSelectBody body, int skippedColumnIndex, Func<Compound, List<Compound>, bool?> visit) {
        // Shared ancestor chain; each node sees its ancestors from outermost to its parent,
        // excluding itself.
        var ancestors = new List<Compound>();
        for (var i = 0; i < body.Columns.Count; i++)
            if (i != skippedColumnIndex && !Walk(body.Columns[i], ancestors, visit))
                return false;
        foreach (var clause in body.SelectBodyClauses)
            if (!Walk(clause, ancestors, visit)) return false;
        return true;
    }

    private static bool Walk(Compound node, List<Compound> ancestors, Func<Compound, List<Compound>, bool?> visit) {
        // A non-null result stops descent here: true moves on to the next sibling, false aborts
        // the walk.
        var result = visit(node, ancestors);
        if (result.HasValue)
            return result.Value;

        ancestors.Add(node);
        try {
            foreach (Compound child in node.Children(false)) {
                if (!Walk(child, ancestors, visit)) return false;
            }
            return true;
        } finally {
            // Pops in finally so the ancestor list stays balanced even if the visit delegate
            // throws.
            ancestors.RemoveAt(ancestors.Count - 1);
        }
    }
}
