// Added: IHvsScriptStatement and IHvsScriptTopLevelStatement of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using SnowFlake.Common.Script.Ast;

namespace Miberia.Hv.Script.Ast;

/// <summary>A statement of an Ansi script unit (a statement with its terminator, or an empty statement).</summary>
public interface IHvsScriptStatement : IScriptStat
{
}

/// <summary>An Ansi script node that can stand as a top-level element of a statement.</summary>
public interface IHvsScriptTopLevelStatement : IScriptTopLevelElement
{
}
