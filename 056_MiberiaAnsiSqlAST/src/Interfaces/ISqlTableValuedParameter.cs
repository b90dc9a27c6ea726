// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A routine parameter declaration that may take a table type (READONLY table-valued parameter).</summary>
public interface ISqlTableValuedParameter : ISqlCompound
{
}
