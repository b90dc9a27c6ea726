// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>An action of ALTER DATABASE (SET options, file and filegroup changes, MODIFY NAME, COLLATE).</summary>
public interface ITSqlAlterDatabaseOptions : ISqlCompound
{
}
