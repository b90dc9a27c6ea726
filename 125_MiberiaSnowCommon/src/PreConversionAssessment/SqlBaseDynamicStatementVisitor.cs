using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    // Any new Dynamic Statement Visitor should belong to this visitor folder
    public abstract class SqlBaseDynamicStatementVisitor<TNode>
        : BaseDynamicStatementVisitor<TNode, PreConversionAssessmentContext>
        where TNode : class, Miberia.AnsiSql.AST.ISqlCompound
    {

    }
}
