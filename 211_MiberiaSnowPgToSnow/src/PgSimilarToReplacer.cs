/*
 * Converts SIMILAR TO into RLIKE(subject, pattern, 's'). A literal pattern is rewritten: the
 * ESCAPE character becomes backslashes, then every unescaped SQL wildcard or regex metacharacter
 * in the table is mapped. A non-literal pattern is kept as is and decorated with an issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSimilarToReplacer : SingleReplaceAstDelegate<SqlSimilarExpression, SqlExpr, PgToSnowContext>
    {
        /// <summary>
        /// Verbatim string, so it holds two backslash characters.
        /// </summary>
        private const string DefaultEscape = @"\\";
        /// <summary>
        /// Matches any single character not preceded by a backslash, so escaped characters are
        /// skipped by the replacement.
        /// </summary>
        private const string UnescapedCharacterPattern = @"(?<!\\)(.)";
        private const string SearchPattern = "search_pattern";

        /// <summary>
        /// The % becomes .* and _ becomes . , while . $ and ^ get a backslash prefix so they stay
        /// literal in the regex.
        /// </summary>
        private readonly Dictionary<string, string> replacements = new(StringComparer.OrdinalIgnoreCase)
        {
            { "%", ".*" },
            { "_", "."},
            { ".", @"\\." },
            { "$", @"\\$" },
            { "^", @"\\^" },
        };

        private readonly IPatternMatchingHelper PatternMatchingHelper;

        [ImportingConstructor]
        public PgSimilarToReplacer([Import(AllowDefault = true)] IPatternMatchingHelper patternMatchingHelper)
        {
            PatternMatchingHelper = patternMatchingHelper;
        }

        protected override SqlExpr NewNode(SqlSimilarExpression node, PgToSnowContext ctx)
        {
            var pattern = PatternMatchingHelper.GetConditionExpression(node.Left, ctx);
            var search = GetSearchPattern(node, ctx);
            var parameters = Sql.LiteralExpr("s");

            var regexpArgList = Sql.ArgumentList(Sql.Argument(pattern), Sql.Argument(search), Sql.Argument(parameters));
            return Sql.FunctionExpr(Sql.SingleNameExpr("RLIKE"), regexpArgList);
        }

        private static SqlLiteralExpr PerformReplacements(string input, Dictionary<string, string> replacements)
        {
            // The map is keyed by single characters, so each unescaped character is either swapped
            // or kept.
            var replacedContent = Regex.Replace(input, UnescapedCharacterPattern, match =>
                replacements.GetValueOrDefault(match.Value, match.Value)
            );

            return Sql.LiteralExpr(replacedContent);
        }

        private SqlExpr GetSearchPattern(SqlSimilarExpression node, PgToSnowContext ctx)
        {
            SqlExpr searchPattern = node.Right;

            if (searchPattern is not SqlLiteralExpr literal)
            {
                // The pattern can only be rewritten when it is a literal, so other expressions
                // pass through with the search_pattern issue attached.
                EwiProcessor.AddEwiDecoration(searchPattern, ctx, IssueName.ExpressionSimilarToSFlksFuncs, default, SearchPattern);
                return searchPattern;
            }

            string adjustedValue = LiteralEmitterUtils.RemoveMultipleQuotes(literal.GetValue());

            // An ESCAPE clause counts only when it is a literal; otherwise the pattern is
            // converted without escape handling.
            if (node.EscapeSpecifier is { HasValue: true } escapeSpecifier &&
                escapeSpecifier.Value.CharacterValueExpression is SqlLiteralExpr escapeLiteral)
            {
                string contentToDiscard = LiteralEmitterUtils.RemoveMultipleQuotes(escapeLiteral.GetValue());
                if (!string.IsNullOrEmpty(contentToDiscard))
                    adjustedValue = adjustedValue.Replace(contentToDiscard, DefaultEscape);
            }

            return PerformReplacements(adjustedValue, replacements);
        }
    }
}
