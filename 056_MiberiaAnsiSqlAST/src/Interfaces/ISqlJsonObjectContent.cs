// Added: the first commit uses this interface (058 SfObjectConstruct holds one as its content) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>The content between the parentheses of a JSON/object constructor.</summary>
public interface ISqlJsonObjectContent : ISqlCompound
{
}
