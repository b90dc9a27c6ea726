// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An option of a DDL statement (filegroups, comments ...).</summary>
public interface IDdlOption
{
}
