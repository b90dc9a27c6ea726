/*
 * Rewrites signed numeric literals whose text ends in a d, D, f or F suffix, such as 2.5f or 1.5D,
 * into their unformatted literal form. Literals without such a suffix, like 15, are left alone.
 * The replacer runs at high priority.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSignedNumericLiteralReplacer : OraSingleReplaceAstDelegate<SqlSignedNumericLiteral, SqlLiteralExpr, OraToSnowContext>
    {
        private static readonly HashSet<char> BinaryEndings = new HashSet<char>() { 'd', 'D', 'f', 'F' };

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlSignedNumericLiteral node, OraToSnowContext context)
        {
            var text = node.Literal.Text;
            // Only the last character of the literal text is examined.
            return BinaryEndings.Contains(text[text.Length - 1]);
        }

        protected override SqlLiteralExpr NewNode(SqlSignedNumericLiteral node, OraToSnowContext ctx)
        {
            SqlLiteral sqlLiteral = node.Literal.ToUnformattedLiteral();
            return Sql.LiteralExpr(sqlLiteral);
        }
    }
}
