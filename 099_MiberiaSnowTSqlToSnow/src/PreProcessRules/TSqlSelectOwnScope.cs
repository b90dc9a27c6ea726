using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// The compounds owned by a <see cref="TSqlSelectBody"/> scope; any nested body owns its own.
/// </summary>
internal static class TSqlSelectOwnScope
{
    /// <summary>
    /// Whether the projection contains a <c>SELECT *</c> column.
    /// </summary>
    public static bool HasWildcardProjection(TSqlSelectBody node) =>
        node.Columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true });

    /// <summary>
    /// Whether the reader is itself one of the projected columns, compared by reference identity
    /// rather than structural equality.
    /// </summary>
    public static bool ProjectsItsOwnName(TSqlSelectBody node, TSqlQualifiedNameExpr reader) =>
        node.Columns.Any(column => ReferenceEquals(column, reader));

    /// <summary>
    /// Enumerates the descendants of a node, stopping at any nested body, which owns its own scope analysis.
    /// </summary>
    public static IEnumerable<Compound> Compounds(ICompound node)
    {
        // A nested body is skipped together with all of its descendants, because recursion never
        // enters it.
        foreach (var child in node.Children())
        {
            if (child is TSqlSelectBody)
            {
                continue;
            }

            yield return child;
            foreach (var descendant in Compounds(child))
            {
                yield return descendant;
            }
        }
    }
}
