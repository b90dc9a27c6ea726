// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>An option of the FILESTREAM setting (NON_TRANSACTED_ACCESS, DIRECTORY_NAME).</summary>
public interface ITSqlFilestreamOption : ISqlCompound
{
}
