/*
 * Rewrites a T-SQL LIKE as an RLIKE call that takes the LIKE's left operand, a regex translated
 * from the pattern, and the regex parameters "s" or "is". The static RewritesToRegex is the
 * applicability test. It accepts a non-unicode pattern literal, or one wrapped in COLLATE, that
 * translates to a regex and that TSqlLikeDigitClassPattern cannot translate. NewNode extracts the
 * pattern the same two ways and chooses case-insensitive matching. It negates the result for NOT
 * LIKE and attaches an issue when matching stays case-sensitive.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Rewrites a T-SQL LIKE whose non-unicode pattern translates to a character-class
    /// regex into a Snowflake RLIKE.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlLikeCharacterClassReplacer
        : TSqlSingleReplaceAstDelegate<SqlLikeExpression, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        private const string DotMatchesNewlineParameter = "s";
        private const string CaseInsensitiveDotMatchesNewlineParameters = "is";
        private readonly ISystemCatalogMapper systemCatalogMapper;

        protected override object SelectionKey => AnyKey;

        [ImportingConstructor]
        public TSqlLikeCharacterClassReplacer(
            ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        /// <summary>
        /// Predicate: true when <paramref name="node"/> can be rewritten to an RLIKE
        /// with a translated character-class regex.
        /// </summary>
        public static bool RewritesToRegex(SqlLikeExpression node, TSqlToSnowContext context,
            ISystemCatalogMapper mapper)
        {
            string pattern;

            // Outside an embedded statement context, an ESCAPE clause blocks the rewrite. Inside
            // one, it does not.
            if (context is not IEmbeddedStatementContext
                && node.EscapeSpecifier.HasValue)
            {
                return false;
            }

            if (TSqlLikeRegexRewriteGuard.TryGetNonUnicodePattern(node, out pattern))
            {
                // A plain literal qualifies when it is a character-class pattern and at least one
                // of these holds: the left operand need not keep LIKE, the collation compares like
                // code points, or the left operand is a rerouted catalog name.
                return IsCharacterClassPattern(pattern, context)
                       && (!TSqlLikeRegexRewriteGuard.OperandKeepsLike(node.Left, context)
                           || TSqlLikeRegexRewriteGuard.CollatesLikeCodePoints(node, pattern, context)
                           || TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(node.Left, context, mapper));
            }

            // ``col LIKE 'pattern' COLLATE c`` keeps the COLLATE wrapper around the pattern
            // operand, so ``TryGetNonUnicodePattern`` misses it; the guard pulls the wrapped
            // literal out and the regex path is taken when the collation compares like code points.
            return TSqlLikeRegexRewriteGuard.TryGetCollatedNonUnicodePattern(node, out pattern)
                   && IsCharacterClassPattern(pattern, context)
                   && TSqlLikeRegexRewriteGuard.CollatesLikeCodePoints(node, pattern, context);
        }

        protected override bool IsApplicable(SqlLikeExpression node, TSqlToSnowContext context)
            => RewritesToRegex(node, context, systemCatalogMapper);

        protected override SqlExpr NewNode(SqlLikeExpression node, TSqlToSnowContext ctx)
        {
            // The original node is preferred when it is a LIKE, because the COLLATE wrapper and
            // the case rules are read from it. Otherwise the current node is used.
            var source = ctx.OriginalNode as SqlLikeExpression ?? node;
            string pattern;
            // The same order as RewritesToRegex: the plain literal on the current node first, then
            // the COLLATE-wrapped literal on the source node.
            if (!TSqlLikeRegexRewriteGuard.TryGetNonUnicodePattern(node, out pattern))
            {
                TSqlLikeRegexRewriteGuard.TryGetCollatedNonUnicodePattern(source, out pattern);
            }

            string regex;
            // The success flag is ignored here. The regex is used as produced.
            TSqlPatternRegex.TryConvertLikePattern(pattern, out regex);

            // "s" makes the dot match newlines. "is" adds case-insensitive matching.
            var regexParameters = DotMatchesNewlineParameter;
            if (MatchesCaseInsensitively(source, ctx))
            {
                regexParameters = CaseInsensitiveDotMatchesNewlineParameters;
            }

            SqlExpr regexPredicate = Sql.FunctionExpr(
                Sql.SingleNameExpr("RLIKE"),
                Sql.ArgumentList(
                    Sql.Argument(node.Left),
                    Sql.Argument(Sql.LiteralExpr(TSqlPatternRegex.ToSnowflakeStringLiteralBody(regex))),
                    Sql.Argument(Sql.LiteralExpr(regexParameters))));

            // For NOT LIKE, NOT wraps the whole RLIKE call.
            var result = node.IsNegativeComparison()
                ? Sql.Not(regexPredicate)
                : regexPredicate;

            // An issue is only looked up when the parameters stayed "s", meaning case-sensitive
            // matching. The decoration goes on the returned expression, which may be the NOT
            // wrapper.
            if (regexParameters == DotMatchesNewlineParameter
                && TSqlCaseSensitiveRegexIssue.TryGetIssue(source, pattern, ctx, out IssueName issue))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, issue);
            }

            return result;
        }

        private bool MatchesCaseInsensitively(SqlLikeExpression source, TSqlToSnowContext ctx)
        {
            // A rerouted catalog name on the left matches case-insensitively unless the pattern
            // operand carries COLLATE. In that case the guard's collation rule decides.
            if (!(source.Right is SqlExprCollate)
                && TSqlReroutedCatalogNameOperand.IsReroutedCatalogName(source.Left, ctx, systemCatalogMapper))
            {
                return true;
            }

            return TSqlLikeRegexRewriteGuard.MatchesCaseInsensitively(source, ctx);
        }

        private static bool IsCharacterClassPattern(string pattern, TSqlToSnowContext context)
        {
            string regex;
            // Patterns that TSqlLikeDigitClassPattern translates are excluded here, so this
            // rewrite does not take them.
            return !TSqlLikeDigitClassPattern.TryTranslate(pattern, out _)
                   && TSqlPatternRegex.TryConvertLikePattern(pattern, out regex)
                   && !IsTrailingBlankPatternWithEscapeInDynamicSql(pattern, regex, context);
        }

        private static bool IsTrailingBlankPatternWithEscapeInDynamicSql(
            string pattern,
            string regex,
            TSqlToSnowContext context)
        {
            // Only in dynamic SQL or EXECUTE strings: a pattern for which EndsWithWildcardAny is
            // false and whose regex contains a backslash is rejected, so it is not rewritten.
            return (context.IsInsideDynamicSqlBlock || context.IsStringForExecuteStatement)
                   && !TSqlPatternRegex.EndsWithWildcardAny(pattern)
                   && regex.Contains('\\');
        }
    }
}
