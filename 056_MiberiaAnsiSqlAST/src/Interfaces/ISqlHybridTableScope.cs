// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlCreateTable; implemented by 058 SfHybridTableType).
namespace Miberia.AnsiSql.AST;

/// <summary>A table scope that makes the created table a hybrid table.</summary>
public interface ISqlHybridTableScope
{
}
