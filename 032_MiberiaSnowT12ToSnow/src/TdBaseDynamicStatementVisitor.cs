/*
 * Binds the shared dynamic-statement assessment visitor to TdPreConversionAssessmentContext and to
 * ISqlCompound node classes.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdBaseDynamicStatementVisitor<TNode> : BaseDynamicStatementVisitor<TNode, TdPreConversionAssessmentContext>
        where TNode : class, ISqlCompound
    {
    }
}
