/*
 * Fixes the Oracle assessment context as the context type for dynamic statement visitors, with no
 * logic of its own.
 */
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraBaseDynamicStatementVisitor<TNode> : BaseDynamicStatementVisitor<TNode, OraPreConversionAssessmentContext>
        where TNode : class, ISqlCompound
    {
    }
}
