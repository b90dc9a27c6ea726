// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast;

/// <summary>An option of COPY.</summary>
public interface IRSCopyOption : IRSCompound
{
}
