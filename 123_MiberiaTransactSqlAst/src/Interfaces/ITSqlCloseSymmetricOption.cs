// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>What CLOSE SYMMETRIC KEY closes (a named key, or ALL SYMMETRIC KEYS).</summary>
public interface ITSqlCloseSymmetricOption : ISqlCompound
{
}
