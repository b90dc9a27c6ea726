// Added: NzsInterfaces of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsInterfaces of 048_MiberiaPgScriptAst.
using SnowFlake.Common.Script.Ast;

namespace Miberia.Netezza.Script.Ast;

/// <summary>A statement of a Netezza script unit (a statement with its terminator, or an empty statement).</summary>
public interface INzsScriptStatement : IScriptStat
{
}

/// <summary>A Netezza script node that can stand as a top-level element of a statement.</summary>
public interface INzsScriptTopLevelStatement : IScriptTopLevelElement
{
}
