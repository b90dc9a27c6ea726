/*
 * Counts column-level UNIQUE constraints under "UniquePrimaryIndexColumns" and also adds 1 for
 * each one to "ColumnsWithUniqueConstraint".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUniquePrimaryIndexColumnConstraintCollector : TdBaseTableElementCollector<SqlUniqueColumnConstraint>
    {
        protected override string Key => "UniquePrimaryIndexColumns";

        protected override void Visit(SqlUniqueColumnConstraint node, TdPreConversionAssessmentContext ctx)
        {
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            // This is reached only after the applicability test passes; base.Visit then receives
            // the node as usual.
            SourceCalculator.Add("ColumnsWithUniqueConstraint", 1, false);

            base.Visit(node, ctx);
        }
    }
}
