// Added: the first commit uses this interface (in the dialects' node classes and their callers: 058, 032)
// but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A table-sample clause of a table reference (SAMPLE / TABLESAMPLE ...).</summary>
public interface ISqlSampleClause : ISqlCompound
{
}
