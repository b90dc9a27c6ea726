using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites <c>REGEXP_LIKE</c> calls as invocations of the <c>REGEXP_LIKE_UDF</c> user
    /// defined function.
    /// </summary>
    /// <remarks>
    /// The subject is kept, backslashes in a literal pattern are escaped, and a match parameter
    /// is forwarded with the <c>'x'</c> and <c>'c'</c> flags removed and <c>'n'</c> turned into
    /// <c>'s'</c>.
    /// </remarks>
    public static class OraRegexpLikeConditionReplacer
    {
        private const string RegexpLike = "REGEXP_LIKE";
        private const string RegexpLikeUdf = "REGEXP_LIKE_UDF";

        private static readonly HashSet<char> SpecialCharacters =
            new HashSet<char>() { 'd', 'D', 'w', 'W', 's', 'S', 'A', 'Z', 'n' };

        private static SqlEmit Sql => SqlEmit.Instance;

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context) =>
            node.Name is SqlExprName { } name
                && name.GetName().Equals(RegexpLike, StringComparison.OrdinalIgnoreCase);

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var replacement = ctx.UdfManager.GetUdfInvocation(
                RegexpLikeUdf,
                Sql.ArgumentList(EmitUdfArguments(node, out var hasMatchParam)),
                ctx);

            if (hasMatchParam)
            {
                // The warning is added whenever a match parameter existed, even when every flag
                // was removed from it.
                ctx.EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.GenericFunctionChange, CommentPos.Before,
                    RegexpLikeUdf);
            }

            return replacement;
        }

        /// <summary>
        /// Keeps the subject and the pattern, and forwards the match parameter as a third
        /// argument when present. No third argument is given otherwise.
        /// </summary>
        private static Sequence<SqlArgumentBase, SqlComma> EmitUdfArguments(SqlFunctionExpr node, out bool hasMatchParam)
        {
            // The code assumes at least two arguments; arguments[0] and arguments[1] are read
            // without a count check.
            var arguments = node.ArgumentList.Arguments;
            var regularArguments = new List<SqlArgumentBase>();
            hasMatchParam = false;

            // apply the change for backslash stored inside pattern parameters.
            regularArguments.Add(arguments[0]);
            regularArguments.Add(Sql.Argument(GetPatternParameterExpression(node)));
            if (arguments.Count > 2)
            {
                var matchParamExpr = arguments[2].ToRegularArgument().Expr;
                if (matchParamExpr is SqlLiteralExpr literalArg)
                {
                    // Quotes are stripped first, so the flags are edited on the bare text; for
                    // example 'inx' becomes is.
                    var matchParamArg = literalArg.Literal.Text.Replace("'", string.Empty);
                    matchParamArg = matchParamArg.Replace("x", string.Empty);
                    matchParamArg = matchParamArg.Replace("c", string.Empty);
                    // This runs after x and c have been removed, so an n becomes an s that is then
                    // kept.
                    matchParamArg = matchParamArg.Replace('n', 's');

                    // When the match parameter collapses to nothing after removing the flags,
                    // no argument is added for it.
                    if (!string.IsNullOrEmpty(matchParamArg))
                    {
                        regularArguments.Add(
                            Sql.Argument(Sql.LiteralExpr(Sql.Literal(matchParamArg)), null));
                    }

                    hasMatchParam = true;
                }
                else
                {
                    // It is a non-literal expression, just forward it as an argument.
                    regularArguments.Add(Sql.Argument(matchParamExpr));
                    hasMatchParam = true;
                }
            }

            return Sequence.Create<SqlArgumentBase, SqlComma>(regularArguments, null, false);
        }

        private static bool IsBackreference(char character, char? nextCharacter)
        {
            string text = (!nextCharacter.HasValue || !char.IsDigit(nextCharacter.Value))
                ? character.ToString()
                : $"{character}{nextCharacter}";
            // The word boundaries limit a match to one or two digit references from 1 to 99; a
            // leading 0 never matches.
            Regex regex = new Regex(@"\b([1-9]|[1-9][0-9])\b");
            return regex.Match(text.ToString()).Success;
        }

        private static SqlExpr GetPatternParameterExpression(SqlFunctionExpr node)
        {
            // A backslash before a special character or a backreference inside the literal pattern
            // is doubled, e.g. '\D' becomes '\\D'. An already doubled backslash is left as it is.
            var expression = node.ArgumentList.Arguments[1].GetExpression();
            // Only a literal pattern is rewritten; a non-literal pattern is passed through
            // untouched.
            if (expression is SqlLiteralExpr { } literalExpr)
            {
                var patternParamText = literalExpr.Literal.Text;
                for (var i = 0; i < patternParamText.Length; i++)
                {
                    // The index is passed by reference so that, after an insertion, the loop
                    // continues past the added backslash.
                    EscapeBackslashForSpecialCharacters(ref i, ref patternParamText);
                }

                // The quotes are trimmed because Sql.Literal is given bare text here.
                patternParamText = LiteralEmitterUtils.SingleTrim(patternParamText, '\'');
                expression = Sql.LiteralExpr(Sql.Literal(patternParamText));
            }

            return expression;
        }

        private static void EscapeBackslashForSpecialCharacters(ref int i, ref string patternParamText)
        {
            if (!patternParamText[i].Equals('\\'))
            {
                return;
            }

            // This reads index i - 1 and index i + 1 without a bounds check; the quote characters
            // on each side of the literal keep both inside the string.
            char previousCharacter = patternParamText[i - 1];
            char detectedCharacter = patternParamText[i + 1];
            char? nextCharacter = (i + 2) <= (patternParamText.Length - 1) ? patternParamText[i + 2] : null;

            // Skip the second backslash character.
            // REGEXP_LIKE(1, '\\[sn]')
            if (!previousCharacter.Equals('\\'))
            {
                // For example, '\1' becomes '\\1' and '\d' becomes '\\d', while other escapes such
                // as '\.' stay single.
                if (SpecialCharacters.Contains(detectedCharacter) || IsBackreference(detectedCharacter, nextCharacter))
                {
                    var first = patternParamText.Substring(0, i + 1);
                    var second = patternParamText.Substring(i + 1);
                    patternParamText = first + "\\" + second;
                    i = i + 1; // Skip the extra backslash character.
                }
            }
        }
    }
}
