// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The CHANGE_TRACKING setting of ALTER DATABASE SET (ON with its options, or OFF).</summary>
public interface ITSqlChangeTrackingOptionList : ISqlCompound
{
}
