/*
 * Limits collection to nodes that have a view query expression among the parents the context
 * reports, replacing the inherited check.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraBaseViewElementCollector<TNode> : OraBaseAssessmentCollector<TNode> where TNode : SqlCompound
{
    protected override bool IsApplicable(TNode node, OraPreConversionAssessmentContext ctx)
        => ctx.GetParents().Any(ctx, (context, e) => e is SqlViewQueryExpression);
}
