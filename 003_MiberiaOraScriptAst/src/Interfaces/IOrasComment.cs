// Added: the first commit uses this interface (in its node classes) but does not hold it; written from its
// callers.
using Zenletia.Common.AST;

namespace Miberia.Ora.Script.Ast;

/// <summary>A comment-like token of an Oracle script (whitespace kept as written).</summary>
public interface IOrasComment : IComment
{
}
