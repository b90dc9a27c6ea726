// Added: the first commit uses this interface (in the parser's FileGroupOptions rule, whose result
// AlterDatabaseOptions returns as one of its forms) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The file and filegroup options of ALTER DATABASE (ADD FILE, MODIFY FILEGROUP, ...), one of its option forms.</summary>
public interface ITSqlFileGroupOptions : ITSqlAlterDatabaseOptions
{
}
