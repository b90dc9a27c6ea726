// Added: the interfaces ISfsAtom, ISfsCompound, ISfsComment (the bases of the Snowflake script tokens,
// nodes and comments), ISfsScriptStatement (what 070's parser rules Statement/SemiColonStatement yield)
// and ISfsScriptTopLevelStatement (SfsStatWithTermination stands where a top-level element is expected)
// are used by the first commit but not held by it; written from those callers.
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Script.Ast;

/// <summary>A Snowflake script token.</summary>
public interface ISfsAtom : IAtom
{
}

/// <summary>A Snowflake script node.</summary>
public interface ISfsCompound : ICompound
{
}

/// <summary>A Snowflake script comment (or the whitespace kept with the tokens).</summary>
public interface ISfsComment : IComment
{
}

/// <summary>A statement of a Snowflake script unit (a statement with its terminator, or an empty statement).</summary>
public interface ISfsScriptStatement : IScriptStat
{
}

/// <summary>A Snowflake script node that can stand as a top-level element of a statement.</summary>
public interface ISfsScriptTopLevelStatement : IScriptTopLevelElement
{
}
