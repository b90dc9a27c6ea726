// Added: the first commit uses this interface (SqlDotName, SsisExprDottedAccess, PredicateDecompositionContext)
// but does not hold it; written from its callers.
namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// A name operand written with a qualifier (<c>t.col</c>). Its callers only test for it with <c>is</c>:
/// a qualified name is read as a column, never as a bare parameter name.
/// </summary>
public interface IQualifiedNameOperand
{
}
