// Added: the Cal script node classes implement these interfaces (CalsAtom, CalsComment, CalsWhitespace,
// CalsCompound, CalsStat, CalsStatWithTermination) but the first commit does not hold them; written from
// those callers.
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Cal.Script.Ast;

/// <summary>A leaf token of a Cal script.</summary>
public interface ICalsAtom : IAtom
{
}

/// <summary>A comment (or whitespace run) of a Cal script.</summary>
public interface ICalsComment : IComment
{
}

/// <summary>A Cal script node made of child members.</summary>
public interface ICalsCompound : IScriptCompound
{
}

/// <summary>A statement of a Cal script unit (a statement with its terminator, or an empty statement).</summary>
public interface ICalsScriptStatement : IScriptStat, ICalsCompound
{
}

/// <summary>A Cal script node that can stand as a top-level element of a statement.</summary>
public interface ICalsScriptTopLevelStatement : IScriptTopLevelElement
{
}
