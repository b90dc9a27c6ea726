// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 ISqlReferencedElement; implemented by 123 TSqlAtName).
namespace Miberia.AnsiSql.AST;

/// <summary>A name that denotes a parameter or a variable, not a database object (left out of lineage).</summary>
public interface ISqlParameterOrVariable
{
}
