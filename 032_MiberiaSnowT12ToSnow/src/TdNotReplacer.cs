/*
 * Rewrites a NOT expression whose operator text is "^" into a NOT built by SqlEmit over the same
 * operand; NOT nodes with any other operator text are left alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNotReplacer : TdSingleReplaceAstDelegate<SqlNot, SqlNot, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlNot node, T12ToSnowReplacerContext context)
    {
        return node.Operator.Text == "^";
    }

    protected override SqlNot NewNode(SqlNot node, T12ToSnowReplacerContext ctx)
    {
        return Sql.Not(node.Expr);
    }
}
