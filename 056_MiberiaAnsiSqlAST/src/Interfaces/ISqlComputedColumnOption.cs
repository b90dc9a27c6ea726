// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A column option that makes the column computed (AS expression, GENERATED ... AS).</summary>
public interface ISqlComputedColumnOption : ISqlCompound
{
}
