// Added: the first commit uses this interface (in the dialects' node classes and their callers: 058, 143,
// 179) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An element of a SET statement's list (a variable assignment).</summary>
public interface ISqlSetBody : ISqlCompound
{
}
