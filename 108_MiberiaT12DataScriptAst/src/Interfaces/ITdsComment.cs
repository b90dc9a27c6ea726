// Added: the first commit uses this interface (TdsTextComment and TdsWhitespace implement it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A comment or whitespace kept in a Teradata script.</summary>
public interface ITdsComment : IComment
{
}
