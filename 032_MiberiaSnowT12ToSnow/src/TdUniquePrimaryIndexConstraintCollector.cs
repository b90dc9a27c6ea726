/*
 * Counts primary indexes declared UNIQUE under "UniquePrimaryIndexColumns", also adding 1 to
 * "ColumnsWithUniqueConstraint" for each, as the column-level UNIQUE collector does.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUniquePrimaryIndexConstraintCollector : TdBaseTableElementCollector<TdPrimaryIndex>
    {
        protected override string Key => "UniquePrimaryIndexColumns";

        protected override bool IsApplicable(TdPrimaryIndex node, TdPreConversionAssessmentContext ctx)
        {
            // A primary index without the Unique part fails here, even when the base test passes.
            return base.IsApplicable(node, ctx) && node.Unique.HasValue;
        }
        protected override void Visit(TdPrimaryIndex node, TdPreConversionAssessmentContext ctx)
        {
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            // This is reached only for unique primary indexes, because the applicability test
            // returns early for all others.
            SourceCalculator.Add("ColumnsWithUniqueConstraint", 1, false);

            base.Visit(node, ctx);
        }
    }
}
