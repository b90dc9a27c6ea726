// Added: the first commit uses this interface (the script statement nodes implement it; the script parser, 032 and 203 hold lists of them) but does not hold it; written from its callers.
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast;

/// <summary>A statement of a Teradata script (a command or an embedded SQL statement).</summary>
public interface ITdsScriptStatement : ITdsCompound, IScriptStat
{
}
