/*
 * Base for assessment collectors that count their node type only inside functions: IsApplicable
 * returns the context's IsFunction flag and ignores the node.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

public abstract class BaseFunctionElementCollector<TNode, TContext>
    : BaseAssessmentCollector<TNode, TContext>
    where TNode : SqlCompound
    where TContext : PreConversionAssessmentContext
{
    protected override bool IsApplicable(TNode node, TContext ctx)
    {
        return ctx.IsFunction;
    }
}
