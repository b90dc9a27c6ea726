// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An index definition over a table: the table and the columns it indexes.</summary>
public interface IIndexOverTable
{
    IEnumerable<string> GetReferencedColumns();
    string GetReferencedTable();
}
