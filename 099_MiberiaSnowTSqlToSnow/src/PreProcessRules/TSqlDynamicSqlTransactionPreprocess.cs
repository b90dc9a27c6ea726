/*
 * Inside a dynamic SQL block, each TRANSACTION statement marks every enclosing dynamic SQL block
 * expression as holding a transaction. When a block is newly marked, it is also marked as holding
 * a runtime value if any branch has an unresolved marker. That marker can be a marker comment, an
 * atom whose text or block comment opens one, or a statement error text that opens one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicSqlTransactionPreprocess
    : BaseSearchAstDelegate<TSqlTransaction, TSqlPreProcessContext>
{
    /// <summary>
    /// Two forms of one marker: the full comment opening is searched anywhere in atom text, and the
    /// bare body is matched at the start of extracted comment lines.
    /// </summary>
    private const string UnresolvedOpenMarker = "/*<<UNRESOLVED:";
    private const string UnresolvedOpenBody = "<<UNRESOLVED:";

    protected override void Visit(TSqlTransaction node, TSqlPreProcessContext ctx)
    {
        if (!ctx.DynamicSqlBlock.IsInside)
        {
            return;
        }

        foreach (var parent in ctx.GetParents())
        {
            if (parent is not SqlDynamicSqlBlockExpr block
                || TSqlDecorations.HoldsDynamicSqlTransaction(block, ctx.ItemInstance))
            {
                continue;
            }

            TSqlDecorations.MarkHoldsDynamicSqlTransaction(block, ctx.ItemInstance);
            if (HoldsRuntimeValue(block))
            {
                TSqlDecorations.MarkHoldsDynamicSqlRuntimeValue(block, ctx.ItemInstance);
            }
        }
    }

    private static bool HoldsRuntimeValue(SqlDynamicSqlBlockExpr block)
    {
        return block.Branches.Any(
            branch => MarkerCommentFilter.HasUnresolvedMarker(branch)
                || branch.DescendentAtoms().Any(OpensUnresolvedMarker)
                || branch.DescendentCompounds().Any(
                    statement => statement.ErrorText.Any(OpensUnresolvedMarker)));
    }

    private static bool OpensUnresolvedMarker(Atom atom)
    {
        // Null text compares unequal to true, so it falls through to the comment check instead of
        // throwing.
        if (atom.Text?.Contains(
            UnresolvedOpenMarker,
            System.StringComparison.Ordinal) == true)
        {
            return true;
        }

        // Each comment line is trimmed at the start, so '  <<UNRESOLVED:x' matches; null line
        // lists or null lines count as no match.
        CommentsManager.ExtractComments(atom, out List<IComment> comments);
        return comments.Any(
            comment => comment is BlockComment block &&
                block.Lines?.Any(
                    line => line?.TrimStart()
                        .StartsWith(
                            UnresolvedOpenBody,
                            System.StringComparison.Ordinal) == true) == true);
    }
}
