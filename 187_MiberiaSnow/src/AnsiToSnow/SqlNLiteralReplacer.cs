/*
 * Converts an N-prefixed string literal into a plain string literal. It strips the N' prefix and
 * the closing quote, then emits the inner text again through NlString as an ordinary literal
 * expression.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.AnsiToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlNLiteralReplacer : SingleReplaceAstDelegate<SqlNLiteralExpr, SqlLiteralExpr, ToSnowContext>
    {
        protected override SqlLiteralExpr NewNode(SqlNLiteralExpr node, ToSnowContext ctx)
        {
            var usString = node.LiteralValue.Text;
            // For example, N'abc' has length 6, so Substring(2, 3) yields abc, and N'' yields an
            // empty string. The text must be at least three characters long.
            var stringToNormalString = usString.Substring(2, usString.Length - 3); // substring starting by the end qoute (N') to the latest character
            var normalString = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(stringToNormalString));
            return  normalString;
        }
    }

}
