using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Records <c>[NOT] LIKE</c> / <c>[NOT] ILIKE</c> predicates with compiled
    /// pattern evidence (ADR-0049 item 6).
    /// </summary>
    public abstract class TestbedLikePredicateCollectorBase<TNode>
        : TestbedValuePredicateCollectorBase<TNode>
        where TNode : class, IAst, ISqlLikePredicate
    {
        // Spliced variable reads: their patterns are not compiled.
        private readonly SplicedVariableReader splices = new SplicedVariableReader();

        protected TestbedLikePredicateCollectorBase(
            Miberia.Snow.Assessment.Testbed.ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier,
            ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        {
        }

        protected sealed override void EnterNodeLogic(TNode node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
            {
                return;
            }

            // Same column-subject rule as the BETWEEN / IS NULL miners.
            IColumnSymbol? column = MiningResolution.ResolveDefaultedColumnOperand(node.GetLeftPart(), ctx.SymbolResolver);
            if (column == null)
            {
                return;
            }

            LikeMatchOptions options = node.GetMatchOptions();
            // The spelling goes into the stored record, so negation and quantifier must both be
            // kept; ILIKE still prints as LIKE.
            string @operator = LikeOperatorToken(node.IsNegativeComparison(), options.Quantifier);

            // The right part is normally the single pattern literal (or a
            // host variable / parameter), or a quantified list (LIKE ANY /
            // ALL). Each pattern records as its own constant predicate
            // (ADR-0049 item 6: "recorded once per pattern").
            foreach (SqlExpr pattern in Patterns(node, options.Quantifier))
            {
                // Each value carries its pattern node and compiled pattern, which is null for a
                // non-literal, so the base can classify it.
                AddClassifiedConstantPredicate(
                    ctx,
                    column,
                    @operator,
                    [MiningResolution.RenderPredicateValue(pattern, ctx)],
                    [pattern],
                    node.GetLeftPart(),
                    CompilePattern(pattern, ctx, options));
            }
        }

        // ANY / ALL wrap a parenthesized pattern list; each element records
        // separately. A quantified pattern without parentheses stays atomic.
        private static IEnumerable<SqlExpr> Patterns(TNode node, LikeQuantifier quantifier)
        {
            SqlExpr patternExpr = node.GetRightPart();
            // A quantified pattern without parentheses, such as a single variable, stays one
            // pattern; without a quantifier the parentheses are left alone.
            return quantifier != LikeQuantifier.None
                && patternExpr is SqlParenthesizedExpr list
                ? list.Expr
                : [patternExpr];
        }

        /// <summary>
        /// Compiled evidence for reproducible literal patterns; null for host
        /// variables / parameters (their value prints instead).
        /// </summary>
        private LikePattern? CompilePattern(
            SqlExpr pattern, PreConversionAssessmentContext ctx, LikeMatchOptions options)
        {
            // Spliced variable reads are not compiled.
            return pattern.GetExpr() is ISqlLiteral literal
                && splices.ReadLiteral(pattern) == null
                ? LikePattern.Compile(
                    literal.GetLiteral(LiteralFormat.Unquoted),
                    ctx.Mappings.LikePatternSyntax,
                    options)
                : null;
        }

        // The operator's spelling, with its negation and quantifier.
        private static string LikeOperatorToken(bool negated, LikeQuantifier quantifier)
            => (quantifier, negated) switch
            {
                (LikeQuantifier.Any, false) => "LIKE ANY",
                (LikeQuantifier.Any, true) => "NOT LIKE ANY",
                (LikeQuantifier.All, false) => "LIKE ALL",
                (LikeQuantifier.All, true) => "NOT LIKE ALL",
                (_, false) => "LIKE",
                _ => "NOT LIKE",
            };
    }
}
