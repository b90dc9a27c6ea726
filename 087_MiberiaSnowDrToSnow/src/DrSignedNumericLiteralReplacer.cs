/*
 * Rewrites numeric literals that end in a d, D, f or F suffix into explicit casts: a d suffix
 * becomes Double and an f suffix becomes Real. The rule runs at medium priority.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrSignedNumericLiteralReplacer : SingleReplaceAstDelegate<SqlSignedNumericLiteral, SqlExpr, DrToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(SqlSignedNumericLiteral node, DrToSnowContext context)
        {
            var text = node.Literal.Text;
            // Hex literals are rejected first, because 0x1F ends in F yet that F is a hex digit,
            // not a suffix. Otherwise a trailing d, D, f or F makes the rule apply, as in 1.5f or
            // 2D.
            return text switch
            {
                { Length: >= 2 }  when text[0] == '0' && (text[1] == 'x' || text[1] == 'X') => false,
                { Length: >= 1 } when text[^1] == 'd' || text[^1] == 'D' || text[^1] == 'f' || text[^1] == 'F' => true,
                _ => false
            };
        }

        protected override SqlExpr NewNode(SqlSignedNumericLiteral node, DrToSnowContext ctx)
        {
            // The cast wraps a copy built from the literal's unformatted form rather than the
            // original node.
            var literal = node.Copy(
                null,
                node.Literal.ToUnformattedLiteral(),
                ctx);
            var target_type = SqlTypeAlias.Double;
            // IsApplicable guarantees the last character is d, D, f or F. So only f or F switches
            // the type to Real, and 3d stays Double.
            char last_char = node.Literal.Text[^1];
            if (last_char == 'F' || last_char == 'f')
            {
                target_type = SqlTypeAlias.Real;
            }
            return Sql.ExplicitCast(literal, Sql.SimpleDataType(Sql.TypeAliasKeyword(target_type)));
        }
    }
}
