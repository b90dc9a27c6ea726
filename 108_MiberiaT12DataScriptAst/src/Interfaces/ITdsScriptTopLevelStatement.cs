// Added: the first commit uses this interface (the script statement nodes implement it; the script parser and 032 take it) but does not hold it; written from its callers.
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A statement that may stand at the top level of a Teradata script.</summary>
public interface ITdsScriptTopLevelStatement : ITdsCompound, IScriptTopLevelElement
{
}
