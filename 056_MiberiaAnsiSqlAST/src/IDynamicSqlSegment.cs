// Added: the first commit uses this type (125: LiteralSegment, VariableRefSegment, EvaluatedExpression, the
// Segments of IExpressionEvalResult) but does not hold it; written from its callers, beside its visitor
// IDynamicSqlSegmentVisitor.
namespace Miberia.AnsiSql.AST;

/// <summary>
/// One part of an evaluated dynamic SQL string (a literal piece or a variable reference); it hands itself to a
/// visitor, which receives the parts in order.
/// </summary>
public interface IDynamicSqlSegment
{
    void Accept(IDynamicSqlSegmentVisitor visitor);
}
