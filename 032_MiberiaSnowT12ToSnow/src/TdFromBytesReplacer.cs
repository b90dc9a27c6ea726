/*
 * Rewrites FROM_BYTES calls whose last argument is a quoted BASE10 or BASE16 literal, keeping only
 * the first argument. BASE16 becomes TO_BINARY(x, HEX) and BASE10 becomes TO_NUMBER(x, format).
 * While the call's children are visited, the context's ShouldAddToBinary flag is cleared;
 * afterwards it is set to true whatever it was before. The replacer runs at highest priority.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdFromBytesReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string FromBytesFunction = "FROM_BYTES";

        /// <summary>
        /// Keys are matched case-insensitively after single quotes are trimmed, so 'base16' maps to
        /// TO_BINARY; any other encoding leaves the call unmatched.
        /// </summary>
        private static readonly Dictionary<string, string> SupportedEncodings = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "BASE10", "TO_NUMBER" },
            { "BASE16", "TO_BINARY" }
        };

        public override PriorityLevel SCPriority => PriorityLevel.Highest;
        protected override object SelectionKey => FromBytesFunction;

        protected override void BeforeChildren(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The flag is cleared before the base visit of the children and restored after it, so
            // the order of these two calls matters.
            ctx.ShouldAddToBinary = false;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            ctx.ShouldAddToBinary = true;
            base.AfterChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            var lastArgument = node.ArgumentList.Arguments.Last;
            // The null-conditional access makes a call with no arguments non-applicable instead of
            // throwing.
            return lastArgument?.GetExpression() is SqlLiteralExpr argument &&
                SupportedEncodings.ContainsKey(argument.Literal.Text.Trim('\''));
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            var argList = node.ArgumentList;
            var argument = (SqlLiteralExpr)node.ArgumentList.Arguments.Last?.GetExpression();
            var encoding = SupportedEncodings[argument.Literal.Text.Trim('\'')];
            var nameExpr = Sql.SingleNameExpr((SqlIdent)encoding);

            // With only the two map entries, the default arm never runs; if it did, optionArgument
            // would stay null and only the value argument would be emitted.
            SqlArgumentBase optionArgument =  encoding switch
            {
                "TO_BINARY" => Sql.Argument(Sql.LiteralExpr((SqlLiteral)"HEX")),
                "TO_NUMBER" => GetArgumentToNumber(node),
                _ => null,
            };

            var arguments = new List<SqlArgumentBase>() { argList.Arguments.First };

            if (optionArgument is not null)
            {
                arguments.Add(optionArgument);
            }

            var newArgList = Sql.ArgumentList(arguments);
            return Sql.FunctionExpr(nameExpr, newArgList);
        }

        private SqlArgumentBase GetArgumentToNumber(SqlFunctionExpr node)
        {
            // This is the fallback format of four X digits, used when the first argument is not a
            // literal.
            var format = "XXXX";

            if (node.ArgumentList.Arguments.First.GetExpression() is SqlLiteralExpr stringExpression)
            {
                var argumentValue = stringExpression.Literal.Text.Trim('\'');
                // The format gets one X per character of the unquoted literal, e.g. '0AFF' has 4
                // characters and gives XXXX, while '1F' gives XX.
                format = new string('X', argumentValue.Length);
            }

            return Sql.Argument(Sql.LiteralExpr((SqlLiteral)format));
        }
    }
}
