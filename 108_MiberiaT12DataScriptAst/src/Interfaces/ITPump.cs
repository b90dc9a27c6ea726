// Added: the first commit uses this interface (the TPump command nodes implement it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A node of the TPump script language.</summary>
public interface ITPump : IAst
{
}
