// Added: the first commit uses this interface (OrasScriptTopLevelCommand implements it) but does not hold it;
// written from its callers.
namespace Miberia.Ora.Script.Ast;

/// <summary>A SQL*Plus command that stands on its own in a script (not inside a PL/SQL block).</summary>
public interface IOrasScriptTopLevelCommand : IOrasCompound, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
{
}
