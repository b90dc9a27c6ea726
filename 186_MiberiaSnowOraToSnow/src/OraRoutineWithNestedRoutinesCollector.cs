/*
 * Limits collection to routines that the Oracle decorations on the context's item instance mark as
 * having nested routines.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraRoutineWithNestedRoutinesCollector<TNode> : OraBaseAssessmentCollector<TNode>
where TNode : class, ISqlCompound, ISqlNodeWithSignatureDefinition
{
    protected override bool IsApplicable(TNode node, OraPreConversionAssessmentContext ctx)
        => OraDecorations.IsRoutineWithNestedRoutines(node, ctx.ItemInstance); 
}
