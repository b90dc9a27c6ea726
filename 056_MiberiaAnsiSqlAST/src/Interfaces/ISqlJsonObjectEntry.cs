// Added: the first commit uses this interface (in the dialects' node classes and their callers: 161, 058,
// 147, 186) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An entry of a JSON object constructor (key/value entry, wildcard entry).</summary>
public interface ISqlJsonObjectEntry : ISqlCompound
{
}
