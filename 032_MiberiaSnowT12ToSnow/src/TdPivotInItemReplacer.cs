using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces a single-expression item inside a PIVOT IN list, keeping its alias when present.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPivotInItemReplacer :
    TdSingleReplaceAstDelegate<TdPivotInItem, ISqlPivotInItem, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdPivotInItem node, T12ToSnowReplacerContext context)
    {
        // Only single-expression items are rewritten; items with zero or several expressions are
        // left as they are.
        return node.Exprs.Expressions.Count == 1;
    }

    protected override ISqlPivotInItem NewNode(TdPivotInItem node, T12ToSnowReplacerContext ctx)
    {
        // Extract the expression from the list
        var expr = node.Exprs.Expressions[0];
        // An absent alias maps to null, so the rewritten item carries no alias.
        if (node.Aas.HasValue == false)
        {
            return Sql.PivotInItem(expr, null);
        }
        return Sql.PivotInItem(expr, node.Aas.Value);
    }
}
