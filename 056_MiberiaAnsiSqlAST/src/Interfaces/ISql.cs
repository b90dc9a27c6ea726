// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>The root of every ANSI SQL syntax node.</summary>
public interface ISql : IAst
{
}
