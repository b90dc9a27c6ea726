// Added: the first commit uses this interface (the FastLoad command nodes implement it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A node of the FastLoad script language.</summary>
public interface IFLoadAst : IAst
{
}
