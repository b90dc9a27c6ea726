using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    // Any new Dynamic Statement Collector should belong to this visitor folder
    public abstract class SqlBaseDynamicStatementCollector<TNode>
        : BaseDynamicStatementCollector<TNode, PreConversionAssessmentContext>
        where TNode : SqlCompound
    {

    }
}
