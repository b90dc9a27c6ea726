/*
 * Rewrites Oracle NLS_INITCAP into Snowflake INITCAP and keeps only the expression of the first
 * argument. When a second argument is present, the new call gets an inline
 * NlsParameterNotSupported issue that carries that argument's literal text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary>
    /// Applies when NLS_INITCAP used.
    /// </summary>
    /// <example>
    /// Expr: NLS_INITCAP(address)
    /// Is transformed to: INITCAP(address)
    /// </example>
    public class OraNlsInitcapFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string NlsInitcap = "NLS_INITCAP";
        private const string Initcap = "INITCAP";

        /// <summary>
        /// Matches function calls by the name NLS_INITCAP.
        /// </summary>
        protected override object SelectionKey => NlsInitcap;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            List<SqlArgumentBase> arguments = new List<SqlArgumentBase>();

            // Arguments[0] is read without a count check, so the call is expected to have at least
            // one argument.
            arguments.Add(
                Sql.Argument(expr: FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0])));

            var result = Sql.FunctionExpr(
                name: Sql.SingleNameExpr(name: Sql.Ident(Initcap)),
                argumentList: Sql.ArgumentList(arguments));

            // NLS_INITCAP accepts a second parameter with NLS_SORT options, which is not supported.
            if (node.ArgumentList.Arguments.Count > 1)
            {
                var literal = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) as SqlLiteralExpr;
                // A second argument that is not a literal still raises the issue, but with empty
                // text.
                var literalText = literal != null ? literal.Literal.Text : string.Empty;

                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NlsParameterNotSupported, CommentPos.Inline, literalText);
            }

            return result;
        }
    }
}
