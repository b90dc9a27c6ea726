// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An option of a SET list (ALTER LOGIN ... WITH option, ...); the dialects' option nodes implement it.</summary>
public interface ISqlSetOption : ISqlCompound
{
}
