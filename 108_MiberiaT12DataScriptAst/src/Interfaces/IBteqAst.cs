// Added: the first commit uses this interface (the BTEQ command nodes implement it; 203 tests for it) but does not hold it; written from its callers.
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A node of the BTEQ script language.</summary>
public interface IBteqAst : IAst
{
}
