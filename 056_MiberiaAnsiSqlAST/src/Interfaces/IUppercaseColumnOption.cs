// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlColumnDefinition; implemented by 117 TdUpperCaseAttribute).
namespace Miberia.AnsiSql.AST;

/// <summary>A column option that makes the column's values upper case.</summary>
public interface IUppercaseColumnOption
{
}
