// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that can stand at the top level of a SQL script.</summary>
public interface ITopLevelElement : ICompound
{
}
