using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Base for the visitors that collect dynamic statement categories.</summary>
public abstract class TSqlBaseDynamicStatementVisitor<TNode>
    : BaseDynamicStatementVisitor<TNode, TSqlPreConversionAssessmentContext>
    where TNode : class, ISqlCompound
{
}
