using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Mines the <c>IN</c> branch — <c>Column [NOT] IN (&lt;constants&gt;)</c>
    /// against an inline list — as a classified constant predicate. The subquery
    /// form of <c>IN</c> is not handled here.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedInPredicateCollector : TestbedValuePredicateCollectorBase<SqlInPredicate>
    {
        [ImportingConstructor]
        public TestbedInPredicateCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IValueExpressionClassifier classifier,
            ICopiedColumnTracer copiedColumnTracer)
            : base(store, migrationDataService, classifier, copiedColumnTracer)
        {
        }

        protected sealed override void ExitNode(SqlInPredicate node, PreConversionAssessmentContext ctx)
        {
            // The subquery form of IN is left to other code; only literal lists are mined here.
            if (!ctx.IsMineableObjectScope || node.InPredicateValue is SqlSubQuery)
            {
                return;
            }
            var column = MiningResolution.ResolveDefaultedColumnOperand(node.RowValuePredicand, ctx.SymbolResolver);
            if (column is null)
            {
                return;
            }
            var expressions = InListExpressions(node);
            var literals = LiteralValues(expressions);
            // No literals from the list can mean either a list with no literal elements or an
            // unparenthesized single value; the printed value covers the latter.
            if (literals.Count == 0 && expressions.Count == 0)
            {
                //`IN ('x')` parses the single literal as a scalar expression, not an
                //expression list; it is printed as-is.
                var single = MiningResolution.Print(node.InPredicateValue, ctx);
                if (!string.IsNullOrEmpty(single))
                {
                    literals.Add(single);
                }
            }
            // If printing the single value also gave nothing, no predicate is recorded.
            if (literals.Count == 0)
            {
                return;
            }
            // Node.Not being set at all, whatever its value, selects NOT IN.
            AddClassifiedConstantPredicate(
                ctx,
                column,
                node.Not.HasValue ? "NOT IN" : "IN",
                literals,
                expressions,
                node.RowValuePredicand);
        }

        /// <summary>
        /// The constant elements of a literal list. Non-literal elements (a column,
        /// an expression) drop out.
        /// </summary>
        private static List<string> LiteralValues(IReadOnlyList<SqlExpr> elements)
        {
            var literals = new List<string>();
            foreach (var element in elements)
            {
                if (MiningResolution.TryReadPredicateLiteral(element, out var literal))
                {
                    literals.Add(literal);
                }
            }
            return literals;
        }

        /// <summary>
        /// The value list of a literal <c>IN (a, b, c)</c>; empty when the value is
        /// not parenthesized.
        /// </summary>
        private static IReadOnlyList<SqlExpr> InListExpressions(SqlInPredicate node)
        {
            // A value that is not parenthesized gives an empty list, which sends the caller to its
            // single-value path.
            if (node.InPredicateValue is not SqlParenthesizedExpr list)
            {
                return System.Array.Empty<SqlExpr>();
            }
            var elements = new List<SqlExpr>();
            foreach (var element in list.Expr)
            {
                elements.Add(UnwrapRedundantParentheses(element));
            }
            return elements;
        }

        /// <summary>
        /// Strips redundant single-element parentheses (SQL's own
        /// <c>(('x'))</c> spelling) down to the inner element.
        /// </summary>
        private static SqlExpr UnwrapRedundantParentheses(SqlExpr element)
        {
            // Unwraps one layer per pass, so "(('x'))" becomes "'x'" in two passes; a parenthesis
            // holding two or more elements stays as it is.
            while (element is SqlParenthesizedExpr { Expr: { } inner }
                   && SingleElement(inner) is { } only)
            {
                element = only;
            }
            return element;
        }

        /// <summary>
        /// Returns the element only when there is exactly one; returns null for none or for more
        /// than one, stopping at the second.
        /// </summary>
        private static SqlExpr SingleElement(System.Collections.Generic.IEnumerable<SqlExpr> expressions)
        {
            SqlExpr first = null;
            var count = 0;
            foreach (var expression in expressions)
            {
                first = expression;
                if (++count > 1)
                {
                    return null;
                }
            }
            return first;
        }
    }
}
