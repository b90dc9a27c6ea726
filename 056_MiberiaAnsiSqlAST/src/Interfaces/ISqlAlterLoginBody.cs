// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>The body of an ALTER LOGIN statement (ENABLE/DISABLE, WITH options, ADD/DROP CREDENTIAL).</summary>
public interface ISqlAlterLoginBody : ISqlCompound
{
}
