using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Identifies a narrow <c>DELETE TOP(count) FROM table</c> shape, after native parsing, for a later
/// <c>WITH cte AS (SELECT …key columns… FROM … ORDER BY … LIMIT n) DELETE …</c> rewrite (see
/// <c>TSqlDeleteTopKeyRewriter</c>).
/// <para>
/// Stamps the resolved key column list on the node only when the target table carries a usable
/// declared key — a non-empty primary key the symbol table recorded, or the implicit ROWID for a
/// table with no declared key. When no key list can be established the node is left un-stamped; the
/// emitter then keeps the verbatim <c>DELETE TOP … LIMIT …</c> output (annotated as inexact), so the
/// pass is conservative rather than guessing.
/// </para>
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDeleteTopKeyPreProcess : BaseSearchAstDelegate<TSqlDelete, TSqlPreProcessContext>
{
    /// <summary>
    /// Every path ends in the base call, so the children are still visited whether or not the node
    /// is stamped.
    /// </summary>
    protected override void EnterNodeLogic(TSqlDelete node, TSqlPreProcessContext ctx)
    {
        if (!IsRewritableShape(node))
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        // An empty result means no usable key was found; inferredRowId reports that the implicit
        // ROWID stands in for a missing declared key.
        var columns = TSqlTopRewriteUtils.ResolveKeyColumns(node.TableName.Value, ctx.SymbolResolver,
            out var inferredRowId);
        // Without a key list the node stays un-stamped and the emitter keeps the verbatim DELETE
        // TOP output.
        if (!columns.Any())
        {
            base.EnterNodeLogic(node, ctx);
            return;
        }

        TSqlDecorations.SetDmlTopKeyColumns(node, ctx.ItemInstance, columns.ToList());
        if (inferredRowId)
            TSqlDecorations.SetDmlTopRowIdentityInferred(node, ctx.ItemInstance);

        // Nothing else to do for a simple DELETE TOP; children hold only the literal count and the
        // table name, neither of which needs separate post-processing.
        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Only a literal, non-percent, non-WITH TIES TOP over a single named table with no extra FROM
    /// and no OUTPUT qualifies; any other shape is left alone.
    /// </summary>
    private bool IsRewritableShape(TSqlDelete node)
    {
        // The cast reaches the base statement's FROM clause, so a DELETE that joins another source
        // is rejected.
        if (!node.TopClause.HasValue ||
            !node.TableName.HasValue ||
            ((SqlDeleteStatement)node).FromClause.HasValue ||
            node.OutputClause.HasValue)
            return false;

        var top = node.TopClause.Value;
        if (top.Percent.HasValue ||
            top.WithTies.HasValue)
            return false;

        return TSqlTopRewriteUtils.IsLiteralCount(top.Expression);
    }
}
