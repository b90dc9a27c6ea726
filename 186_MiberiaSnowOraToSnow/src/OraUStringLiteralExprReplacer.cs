/*
 * Converts U-string literals into national string literals holding the transcoded body, and an
 * empty body becomes NULL. Conversion is skipped when transcoding fails. It is also skipped when
 * the body is empty or contains a backslash and the literal's nearest expression ancestor is a
 * regex function. Finally, it is skipped when the raw text has a backslash and any enclosing LIKE
 * needs backslash re-encoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUStringLiteralExprReplacer : OraSingleReplaceAstDelegate<OraUStringLiteralExpr, SqlLiteralExpr, OraToSnowContext>
    {
        private static readonly HashSet<string> LiteralTextReencodingFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "REGEXP_LIKE", "REGEXP_REPLACE", "REGEXP_SUBSTR"
        };

        protected override bool IsApplicable(OraUStringLiteralExpr node, OraToSnowContext context)
        {
            // Null text passes through the null-conditional; a failed transcoding makes the node
            // not applicable.
            if (!OraUStringLiteralTranscoder.TryTranscode(node.LiteralValue?.Text, out var body))
            {
                return false;
            }

            // A body such as a\b inside REGEXP_LIKE is left untouched.
            if (!ReadsAsPlainLiteral(body) && IsLiteralTextReencodingArgument(context))
            {
                return false;
            }

            // This test uses the raw literal text, not the transcoded body.
            return !node.LiteralValue.Text.Contains('\\')
                || !IsInBackslashReencodedLikePredicate(context);
        }

        protected override SqlLiteralExpr NewNode(OraUStringLiteralExpr node, OraToSnowContext ctx)
        {
            // The return value is ignored; NewNode relies on IsApplicable having succeeded for
            // this node.
            OraUStringLiteralTranscoder.TryTranscode(node.LiteralValue.Text, out var body);
            if (body.Length == 0)
            {
                // An empty body is NULL in Oracle, but an empty string in Snowflake.
                return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(LiteralValue.Null));
            }

            return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(body));
        }

        private static bool ReadsAsPlainLiteral(string body)
        {
            return body.Length > 0 && body.IndexOf('\\') < 0;
        }

        private static bool IsLiteralTextReencodingArgument(OraToSnowContext context)
        {
            // Skips non-expression parents and argument wrappers, so in REGEXP_LIKE(col, U'...')
            // the function call is the ancestor that decides.
            foreach (var parent in context.GetParents())
            {
                if (parent is not SqlExpr || parent is SqlArgumentBase)
                {
                    continue;
                }

                // Only the nearest enclosing expression decides whether the literal text is re-encoded.
                return parent is SqlFunctionExpr function
                    && LiteralTextReencodingFunctions.Contains(FunctionArgumentUtils.GetFunctionName(function, NameFormat.Emit));
            }

            return false;
        }

        private static bool IsInBackslashReencodedLikePredicate(OraToSnowContext context)
        {
            // Unlike the regex check, this one counts an enclosing LIKE at any depth.
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlLikeExpression like && HasBackslashLiteralToReencode(like))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool HasBackslashLiteralToReencode(SqlLikeExpression like)
        {
            // Either operand, or the escape character alone, is enough to require re-encoding.
            if (OraBackslashLiteralUtils.NeedsReencoding(like.Left) || OraBackslashLiteralUtils.NeedsReencoding(like.Right))
            {
                return true;
            }

            return like.EscapeSpecifier.HasValue
                && OraBackslashLiteralUtils.NeedsEscapeReencoding(like.EscapeSpecifier.Value.CharacterValueExpression);
        }
    }
}
