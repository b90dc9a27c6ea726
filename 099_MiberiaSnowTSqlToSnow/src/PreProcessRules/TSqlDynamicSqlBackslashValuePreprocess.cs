/*
 * Finds dynamic SQL blocks whose branches hold atom text containing a backslash and marks each
 * such block. When there is an enclosing routine body, it also marks that body as splicing such a
 * value.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicSqlBackslashValuePreprocess
    : BaseSearchAstDelegate<SqlDynamicSqlBlockExpr, TSqlPreProcessContext>
{
    private const char Backslash = '\\';

    protected override void Visit(SqlDynamicSqlBlockExpr node, TSqlPreProcessContext ctx)
    {
        // Scans every atom under every branch, and an atom with null text counts as having no
        // backslash.
        if (!node.Branches.Any(static branch => branch.DescendentAtoms().Any(static atom =>
            atom.Text?.Contains(Backslash) == true)))
            return;

        TSqlDecorations.MarkHoldsBackslashDynamicSqlText(node, ctx.ItemInstance);
        // Only the first TSqlRoutineBody found among the parents is marked, and outside a routine
        // only the block is marked.
        if (ctx.GetParents().FirstOfType<TSqlRoutineBody>(ctx) is { } body)
            TSqlDecorations.MarkSplicesBackslashDynamicSqlValue(body, ctx.ItemInstance);
    }
}
