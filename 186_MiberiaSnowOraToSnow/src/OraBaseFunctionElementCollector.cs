/*
 * Limits collection to nodes met while the context reports a function; the node itself is never
 * inspected and no base check runs.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseFunctionElementCollector<TNode> : OraBaseAssessmentCollector<TNode>
    where TNode : SqlCompound
{
    protected override bool IsApplicable(TNode node, OraPreConversionAssessmentContext ctx)
        => ctx.IsFunction;
}
