// Added: the first commit uses this interface (SnowFlake.Common.Script.Ast.IScriptCompound, written so by
// its callers) but does not hold it; written from its callers.
using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

/// <summary>
/// A node of a script language's tree (the statements and units of BTEQ, SnowSQL ... scripts).
/// </summary>
public interface IScriptCompound : ICompound
{
}
