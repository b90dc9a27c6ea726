/*
 * Opens an IN-predicate value scope on the assessment context when it enters an IN-predicate value
 * node, but only within a mineable object scope.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedInPredicateValueScopeCollector : BaseSearchAstDelegate<SqlInPredicateValue, PreConversionAssessmentContext>
    {
        protected sealed override void EnterNodeLogic(SqlInPredicateValue node, PreConversionAssessmentContext ctx)
        {
            // Outside a mineable object scope, entering the node changes nothing on the context.
            if (ctx.IsMineableObjectScope)
            {
                ctx.BeginInPredicateValueScope();
            }
        }
    }
}
