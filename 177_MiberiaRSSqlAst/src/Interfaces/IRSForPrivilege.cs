// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast;

/// <summary>The object type a Redshift privilege is granted for (FOR FUNCTIONS, FOR MODEL ...).</summary>
public interface IRSForPrivilege : IRSCompound
{
}
