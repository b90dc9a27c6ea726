// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that defines a top-level object (table, view, routine ...).</summary>
public interface ITopLevelObject : ICompound
{
}
