/*
 * Marks each EXISTS predicate that a NOT negates in a mineable scope, looking through any depth of
 * parentheses. The mark is stored on the assessment context, not on the mining record, and nothing
 * is written to the store.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Marks EXISTS subqueries that a NOT negates, through any parentheses.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedNotExistsCollector : TestbedMiningCollectorBase<SqlNot>
    {
        [ImportingConstructor]
        public TestbedNotExistsCollector(
            ITestbedMiningStore store,
            Miberia.Snow.Assessment.IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(SqlNot node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
            {
                return;
            }
            if (Unwrap(node.Expr) is SqlExistsPredicate exists)
            {
                ctx.MarkNegatedExists(exists);
            }
        }

        private static SqlExpr Unwrap(SqlExpr expression)
        {
            while (expression is SqlParenthesizedExpr parenthesized)
            {
                SqlExpr inner = parenthesized.GetExpr();
                // If a parenthesized node returns itself as its inner expression, the loop stops
                // here instead of spinning forever.
                if (ReferenceEquals(inner, parenthesized))
                {
                    break;
                }
                expression = inner;
            }
            // When the input has no parentheses, it is returned unchanged.
            return expression;
        }
    }
}
