using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Records unreproducible <c>COALESCE</c>/IFNULL fallback arguments
    /// (#17363): the record names the function, the rendered fallback and
    /// its kind. Derived collectors supply the value operands of their node
    /// type (ADR-0047).
    /// </summary>
    public abstract class TestbedNullSubstitutionCollectorBase<TNode>
        : TestbedMiningCollectorBase<TNode>
        where TNode : class, ISqlCompound
    {
        private readonly IValueExpressionClassifier classifier;

        /// <summary>The substitution's value operands for the enclosing node.</summary>
        protected abstract IEnumerable<SqlExpr> ReadValues(TNode node);

        protected TestbedNullSubstitutionCollectorBase(
            ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier)
            : base(store, migrationDataService)
        {
            this.classifier = classifier;
        }

        protected sealed override void EnterNodeLogic(TNode node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
            {
                return;
            }
            foreach (SqlExpr value in ReadValues(node))
            {
                // One value may hold several substitutions, including nested ones; each is judged
                // alone.
                foreach ((string function, SqlExpr fallback) in NullSubstitutionDetection.Find(value))
                {
                    // Only fallbacks the baseline cannot reproduce record.
                    string? kind = classifier.Classify([fallback], ctx)?.Kind;
                    if (IsUnreproducible(kind))
                    {
                        GetObjectRecord(ctx).NullSubstitutions.Add(new NullSubstitutionRecord(
                            function,
                            MiningResolution.RenderValue(fallback, ctx),
                            kind!));
                    }
                }
            }
        }

        /// <summary>
        /// Only the exact kind "nondeterministic" counts, compared ordinally, so case variants do
        /// not match.
        /// </summary>
        private static bool IsUnreproducible(string? kind)
            => string.Equals(kind, "nondeterministic", StringComparison.Ordinal);
    }
}
