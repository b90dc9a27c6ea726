// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>An option of CHANGE_TRACKING = ON (AUTO_CLEANUP, CHANGE_RETENTION).</summary>
public interface ITSqlChangeTrackingOption : ISqlCompound
{
}
