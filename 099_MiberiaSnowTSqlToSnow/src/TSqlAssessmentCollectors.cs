/*
 * Defines the T-SQL-specific collector base types used in pre-conversion assessment. Each one
 * binds a generic base collector to the T-SQL assessment context. The function-element variant
 * adds the rule that it applies only while the context reports a function.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.Delegates.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

public abstract class TSqlBaseAssessmentCollector<TNode>
    : BaseAssessmentCollector<TNode, TSqlPreConversionAssessmentContext> where TNode : SqlCompound;

public abstract class TSqlBaseFunctionElementCollector<TNode>
    : TSqlBaseAssessmentCollector<TNode> where TNode : SqlCompound
{
    /// <summary>
    /// This collector runs only when the context's IsFunction flag is set. Outside a function body
    /// it reports nothing, whatever the node.
    /// </summary>
    protected override bool IsApplicable(TNode node, TSqlPreConversionAssessmentContext ctx) => ctx.IsFunction;
}

public abstract class TSqlBaseProcedureElementCollector<TNode>
    : BaseProcedureElementCollector<TNode, TSqlPreConversionAssessmentContext> where TNode : SqlCompound;

public abstract class TSqlBaseDynamicStatementCollector<TNode>
    : BaseDynamicStatementCollector<TNode, TSqlPreConversionAssessmentContext> where TNode : SqlCompound;
