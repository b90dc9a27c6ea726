// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A DROP statement.</summary>
public interface IDropStatement : ICompound
{
    /// <summary>True when the statement says IF EXISTS.</summary>
    bool HasIfExists { get; }
}
