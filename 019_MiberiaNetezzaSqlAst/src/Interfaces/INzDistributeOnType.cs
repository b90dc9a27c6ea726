// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast;

/// <summary>The distribution of DISTRIBUTE ON: a hash over columns or RANDOM.</summary>
public interface INzDistributeOnType : INzCompound
{
}
