using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL-side base for the table-element assessment contract
/// collectors. It binds the shared
/// <see cref="BaseTableElementCollector{TNode,TContext}" />
/// to the T-SQL PreConversionAssessmentContext
/// (TSqlPreConversionAssessmentContext), so derived collectors
/// work against the T-SQL context without any downcast.
/// </summary>
/// <typeparam name="TNode">The SqlCompound node type this
/// collector handles.</typeparam>
public abstract class TSqlBaseTableElementCollector<TNode>
    : BaseTableElementCollector<TNode, TSqlPreConversionAssessmentContext>
    where TNode : SqlCompound
{
}
