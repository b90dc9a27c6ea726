/*
 * Marks direct DIFFERENCE calls that enclose an explicit COLLATE expression, by walking up from
 * each collate node through its parents.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks every enclosing direct <c>DIFFERENCE</c> call whose operands carry an explicit collation.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDifferenceCollationPreprocess : BaseSearchAstDelegate<SqlExprCollate, TSqlPreProcessContext>
{
    protected override void Visit(SqlExprCollate node, TSqlPreProcessContext ctx)
    {
        // The loop does not stop at the first match. A collate nested inside one DIFFERENCE call
        // that is itself an argument of another DIFFERENCE call marks both calls, and other
        // enclosing function calls are skipped.
        foreach (var enclosingParentUntyped in ctx.GetParents())
        {
            if (enclosingParentUntyped is not SqlFunctionExpr function ||
                !TSqlDifferenceFunctionProof.HasDirectAsciiName(function))
                continue;

            TSqlDecorations.MarkDifferenceHasExplicitCollation(function, ctx.ItemInstance);
        }
    }
}
