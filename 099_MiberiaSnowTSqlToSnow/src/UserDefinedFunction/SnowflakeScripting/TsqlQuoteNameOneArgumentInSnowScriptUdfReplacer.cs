using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Transformer of T-SQL <c>QUOTENAME</c> with one argument to a Snowflake Scripting expression.
    ///
    /// <code>
    ///   QUOTENAME(<literal>column</literal>) -> (Snowflake Scripting IFF expression)
    /// </code>
    ///
    /// <list type="bullet">
    /// <item>
    /// <term>T-Sql</term>
    /// <description>QUOTENAME([column]).</description>
    /// </item>
    ///  <item>
    /// <term>Snowflake Scripting</term>
    /// <description> First, it ensures that the argument can be read more than once; otherwise the call is kept.
    /// Then, it quotes the value with double quotes, unless it is too long. The result is always marked with an issue,
    /// because T-SQL quotes with brackets by default.
    ///   IFF([Column] is too long, NULL, [Column] quoted with '"')
    ///   </description>
    /// </item>
    /// </list>
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlQuoteNameOneArgumentInSnowScriptUdfReplacer : TSqlQuoteNameInSnowScriptUdfBaseReplacer
    {
        /// <summary>
        /// <see cref="BaseReplaceAstDelegate{TNode, TReplaced, TContext}.ArgumentCount"/>
        /// </summary>
        protected override int ArgumentCount => QuoteNameArgumentCount;

        private const int QuoteNameArgumentCount = 1;
        private const string DoubleQuote = "\"";
        /// <summary>
        /// <see cref="BaseReplaceAstDelegate{TNode, TReplaced, TContext}.NewNode"/>
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (!SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node))
            {
                // The issue is attached even when the call is kept, so both paths are flagged for
                // review.
                return MarkDoubleQuoted(KeepHelper(node, ctx), ctx);
            }

            SnowScriptUdfHelperInlineExpr.MarkTransformed(ctx);
            var column = SnowScriptUdfHelperInlineExpr.Group(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0).Expr);
            // Unlike the two-argument form there is no null branch; the null case is left to Quote
            // and IsTooLong.
            var otherNode = TSqlFunctionCallBuilder.Call(
                "IFF",
                IsTooLong(column),
                Sql.LiteralExpr(SqlLiteral.Null),
                Quote(column, DoubleQuote, DoubleQuote)
            );

            return MarkDoubleQuoted(otherNode, ctx);
        }

        /// <summary>
        /// Returns its input unchanged. Null is passed through with no issue added.
        /// </summary>
        private SqlExpr? MarkDoubleQuoted(SqlExpr? quoted, TSqlToSnowContext ctx)
        {
            if (quoted is not null)
            {
                EwiProcessor.AddEwiDecoration(quoted, ctx, IssueName.DefectiveTransformation,
                    CommentPos.Above, []);
            }
            return quoted;
        }
    }
}
