// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A comment-like token of ANSI SQL (whitespace kept as a comment).</summary>
public interface ISqlComment
{
}
