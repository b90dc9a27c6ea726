// Added: IAnsisScriptStatement (what 124 AnsisParser's SemiColonStatement rule yields) and
// IAnsisScriptTopLevelStatement (a recovered AnsisStatWithTermination stands where the parser expects a
// top-level element) are used by the first commit but not held by it; written from those callers.
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ansi.Script.Ast;

/// <summary>A statement of an Ansi script unit (a statement with its terminator, or an empty statement).</summary>
public interface IAnsisScriptStatement : IScriptStat
{
}

/// <summary>An Ansi script node that can stand as a top-level element of a statement.</summary>
public interface IAnsisScriptTopLevelStatement : IScriptTopLevelElement
{
}
