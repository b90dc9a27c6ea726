/*
 * Rewrites SQL literals whose text holds deployment placeholders. Each matching literal's text
 * goes through RSDeploymentPlaceholderRewrite.MarkAndConvert, and the node is copied around a
 * literal rebuilt from the result.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSDeploymentPlaceholderLiteralReplacer : SingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlLiteralExpr node, RSToSnowContext context)
        {
            // Error nodes are skipped. Only literals whose raw text passes ContainsPlaceholder are
            // rewritten.
            return !node.IsError && RSDeploymentPlaceholderRewrite.ContainsPlaceholder(node.Literal.Text);
        }

        protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, RSToSnowContext context)
        {
            var text = RSDeploymentPlaceholderRewrite.MarkAndConvert(node.Literal.Text, context);
            return node.Copy(CreateLiteral(node.Literal, text), context);
        }

        private static SqlLiteral CreateLiteral(SqlLiteral source, string text)
        {
            // A national string whose converted text still starts and ends with a single quote and
            // spans lines is rebuilt as an NlString from the inner text. For example, quoted x
            // newline y becomes an NlString over x newline y. The length check stops text[1..^1]
            // from failing on a lone quote.
            var isMultilineSingleQuoted = source is SqlNlString && text.Length >= 2 &&
                text[0] == '\'' && text[^1] == '\'' && text.AsSpan().IndexOfAny('\r', '\n') >= 0;

            if (isMultilineSingleQuoted)
            {
                return Sql.NlString(text[1..^1]);
            }

            // Every other case keeps the source literal's Kind.
            return Sql.Literal(text, source.Kind);
        }
    }
}
