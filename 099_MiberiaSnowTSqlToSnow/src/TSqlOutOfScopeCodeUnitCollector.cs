using Zenletia.Common.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL-side base for the out-of-scope-code-unit assessment
/// contract collectors. It binds the shared
/// SqlOutOfScopeCodeUnitCollector base to the T-SQL
/// PreConversionAssessmentContext, so derived collectors work
/// against the T-SQL context without any downcast.
/// </summary>
/// <typeparam name="TNode">Source AST node type the collector
/// matches.</typeparam>
public abstract class TSqlOutOfScopeCodeUnitCollector<TNode>
    : SqlOutOfScopeCodeUnitCollector<
        TNode, TSqlPreConversionAssessmentContext>
    where TNode : class, ICompound
{
}
