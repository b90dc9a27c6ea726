/*
 * Hands the raw text of each SQL literal node it enters to the assessment context, which collects
 * it as an IN-predicate value.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// The MEF export under the assessment contract name is how composition discovers this
    /// delegate.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedInPredicateValueCollector : BaseSearchAstDelegate<ISqlLiteral, PreConversionAssessmentContext>
    {
        protected sealed override void EnterNodeLogic(ISqlLiteral node, PreConversionAssessmentContext ctx)
        {
            ctx.CollectInPredicateValue(node.GetLiteral(LiteralFormat.Raw));
        }
    }
}
