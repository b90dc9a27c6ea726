/*
 * Appends the text of each SqlNLiteralExpr found while collecting dynamic SQL to the context's
 * concatenated SQL builder.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common
{
    [Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
    public class NLiteralExprCollector : BaseSearchAstDelegate<SqlNLiteralExpr, CollectDynamicSqlInfoContext>
    {
        protected override void Visit(SqlNLiteralExpr node, CollectDynamicSqlInfoContext ctx)
        {
            var literal = node.LiteralValue.Text;
            // The first character is dropped, e.g. N'x;' becomes 'x;'; then SingleTrim handles the
            // quotes and TrimEnd removes every trailing semicolon.
            literal = literal[1..];
            ctx.ConcatenatedSqlBuilder.Append(LiteralEmitterUtils.SingleTrim(literal, '\'').TrimEnd(';'));
        }
    }
}
