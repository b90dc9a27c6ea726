/*
 * Rebuilds each REPEAT loop so that its UNTIL condition is in parentheses. The body is copied with
 * the new condition and wrapped in a fresh REPEAT node. Conditions already in either parenthesized
 * form are reused as they are.
 */
namespace Miberia.Snow.BQToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using global::SnowFlake.Common.Script.Ast;

    [ExtensibleAstDelegateExport("BQ->Snow")]
    public class BQRepeatReplacer : SingleReplaceAstDelegate<SqlRepeat, SqlRepeat, BQToSnowContext>
    {
        protected override SqlRepeat NewNode(SqlRepeat node, BQToSnowContext ctx)
        {
            // Ensuring condition is parenthesized
            var repeatCondition = node.Body.Condition;
            // Checking both parenthesized node kinds avoids double parentheses. Example: UNTIL x >
            // 5 becomes UNTIL (x > 5), while UNTIL (x > 5) is kept.
            SqlExpr parenthesizedRepeatCondition =
                repeatCondition is SqlParenthesizedExpr or SqlParenthesizedBooleanValueExpression
                    ? repeatCondition
                    : Sql.ParenthesizedExpr(new List<SqlExpr> { repeatCondition });

            // Copy the Body with the new condition
            var body = node.Body.Copy(null, parenthesizedRepeatCondition, trackerTokenSource: ctx);

            return Sql.Repeat(body);
        }
    }
}
