// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast;

/// <summary>A Redshift column attribute of CREATE TABLE (ENCODE, DISTKEY, SORTKEY, IDENTITY ...).</summary>
public interface IRSCreateTableColumnAttribute : IRSCompound
{
}
