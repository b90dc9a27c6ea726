// Added: the first commit uses this interface (in the dialects' node classes: 161; and their callers: 125)
// but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>The start of a CREATE TYPE that declares a type body (CREATE TYPE BODY ...).</summary>
public interface ISqlTypeBodyStart : ISqlCompound
{
}
