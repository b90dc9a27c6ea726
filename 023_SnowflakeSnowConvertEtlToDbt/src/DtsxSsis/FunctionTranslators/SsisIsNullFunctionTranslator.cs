/*
 * Translates the one-argument SSIS ISNULL(expr) call into a SQL null predicate over the
 * parenthesized, translated operand. The operand goes through a fresh SsisExpressionTranslator
 * with the same context, so nested SSIS expressions inside it are translated too. Any other
 * function name or argument count returns null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FunctionTranslators
{
    public class SsisIsNullFunctionTranslator : ISsisSpecialFunctionTranslator
    {
        public SqlExpr ConvertFunctionCall(SsisExpr.AST.SsisExprCall call, SsisExpressionTranslationContext ctx)
        {
            SqlExpr translatedCall = null;
            if (call.FunctionName.Text.Equals("ISNULL", System.StringComparison.InvariantCultureIgnoreCase) && call.Args.Count == 1)
            {
                // ISNULL(expr) maps to IS NULL
                var operand = call.Args.First;
                // We need to translate the operand using the main translator.
                var translator = new SsisExpressionTranslator();
                var translatedOperand = translator.Translate(operand, ctx);

                // Parenthesize the operand
                var parenthesizedOperand = SqlEmit.Instance.ParenthesizedExpr(new SqlExpr[] { translatedOperand });

                // Use IS NULL predicate
                translatedCall = SqlEmit.Instance.NullPredicate(parenthesizedOperand, SqlEmit.Instance.NullPredicateIsNotNull(null));
            }
            return translatedCall;
        }
    }
}
