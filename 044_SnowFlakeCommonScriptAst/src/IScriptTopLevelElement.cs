// Added: the first commit uses this interface (SnowFlake.Common.Script.Ast.IScriptTopLevelElement,
// written so by its callers) but does not hold it; written from its callers.
using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

/// <summary>A node that can stand at the top level of a script (a statement, or an embedded SQL statement).</summary>
public interface IScriptTopLevelElement : ICompound
{
}
