/*
 * Base for visitors that set ctx.IsStatefulPackage when their node type appears while the context
 * is inside a package.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

public abstract class OraStatefulPackageVisitor<TNode>
    : BaseAssessmentVisitor<TNode, OraPreConversionAssessmentContext>
    where TNode : SqlCompound
{
    protected override bool IsApplicable(TNode node, OraPreConversionAssessmentContext ctx)
    {
        // IsPackage is true only between OraCreatePackageCollector's BeforeChildren and
        // AfterChildren.
        return ctx.IsPackage;
    }

    protected override void VisitLogic(TNode node, OraPreConversionAssessmentContext ctx)
    {
        // The flag is read and cleared by OraCreatePackageCollector.AfterChildren.
        ctx.IsStatefulPackage = true;
    }
}
