/*
 * Appends each string literal's text to the concatenated dynamic SQL after SingleTrim with a
 * single quote. Hexadecimal literals are added only when they are character literals, converted to
 * a Snowflake string; other hexadecimal literals add nothing.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common
{
    [Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
    public class SqlLiteralExprCollector : BaseSearchAstDelegate<SqlLiteralExpr, CollectDynamicSqlInfoContext>
    {
        protected override void Visit(SqlLiteralExpr node, CollectDynamicSqlInfoContext ctx)
        {
            if (!HexadecimalUtils.IsHexadecimalLiteral(node))
            {
                ctx.ConcatenatedSqlBuilder.Append(LiteralEmitterUtils.SingleTrim(node.Literal.Text, '\''));
                return;
            }

            if (HexadecimalUtils.IsHexadecimalCharacterLiteral(node))
            {
                var literal = HexadecimalUtils.TransformHexadecimalCharacterLiteralToSnowString(node);
                ctx.ConcatenatedSqlBuilder.Append(literal);
            }
        }
    }
}
