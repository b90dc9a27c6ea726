// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A node that names a part of a code unit (a routine designator ...).</summary>
public interface ICodeUnitPart
{
}
