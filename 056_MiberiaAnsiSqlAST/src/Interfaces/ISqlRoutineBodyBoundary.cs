// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlRoutineBodyBoundary : ISqlCompound
{
    /// <summary>The statements inside the boundary (null unless the node holds them). Added for 125's callers.</summary>
    Zenletia.Common.AST.Sequence<ISqlStatement> GetStatements() => null;
}
