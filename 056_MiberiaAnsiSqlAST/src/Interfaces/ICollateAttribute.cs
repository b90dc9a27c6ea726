// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A COLLATE clause of a column or expression.</summary>
public interface ICollateAttribute
{
}
