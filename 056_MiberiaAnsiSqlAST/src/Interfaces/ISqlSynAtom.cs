// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A token whose text is not fixed by its kind (identifiers).</summary>
public interface ISqlSynAtom : ISqlAtom
{
}
