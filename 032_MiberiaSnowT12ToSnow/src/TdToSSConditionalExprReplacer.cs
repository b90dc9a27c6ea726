/*
 * Wraps an expression in a parenthesized boolean value expression when its direct parent is a
 * SqlRepeat, SqlIfStatement or SqlElseIf. Expressions already parenthesized by either parenthesis
 * node type are skipped, so running the handler again leaves the node unchanged.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ITdSqlExprHandler))]
    public class TdToSSConditionalExprReplacer : ITdSqlExprHandler
    {
        public Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Medium;


        public bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context)
        {
            return ParentNeedsParenthezisedExpr(context.Parent)
                   && node is not SqlParenthesizedBooleanValueExpression and not SqlParenthesizedExpr;
        }

        public SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext context)
        {
            return SqlEmit.Instance.ParenthesizedBooleanValueExpression(node);
        }

        private static bool ParentNeedsParenthezisedExpr(ICompound compound)
        {
            // Only the parent's type is checked; any other compound, including null, falls to the
            // default arm and yields false.
            return compound switch
            {
                SqlRepeat node =>  true,
                SqlIfStatement node =>  true,
                SqlElseIf node =>  true,
                _ => false
            };
        }


    }
}
