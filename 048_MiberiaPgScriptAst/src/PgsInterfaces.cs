// Added: PgsInterfaces of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Script.Ast;

/// <summary>A statement of an Ansi script unit (a statement with its terminator, or an empty statement).</summary>
public interface IPgsScriptStatement : IScriptStat
{
}

/// <summary>An Ansi script node that can stand as a top-level element of a statement.</summary>
public interface IPgsScriptTopLevelStatement : IScriptTopLevelElement
{
}
