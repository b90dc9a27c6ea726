// Added: the interfaces ISysAtom, ISysCompound, ISysComment (the bases of the Sybase script tokens, nodes
// and comments), ISysScriptStatement (a statement of a batch, which 080's SysParser.Statement returns)
// and ISysStatementWithTermination (a statement with its terminator, which 080's SysParser returns where
// 160's TSqlScriptParser returns the T-SQL one) are used by the first commit but not held by it; written
// from those callers, in the form of 128's TSqlsInterfaces.
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Sybase.Script.Ast;

/// <summary>A Sybase script token.</summary>
public interface ISysAtom : IAtom
{
}

/// <summary>A Sybase script node.</summary>
public interface ISysCompound : ICompound
{
}

/// <summary>A Sybase script comment (or the whitespace kept with the tokens).</summary>
public interface ISysComment : IComment
{
}

/// <summary>A statement of a Sybase batch (an empty statement, or a statement with its terminator).</summary>
public interface ISysScriptStatement : ITSqlsStatement
{
}

/// <summary>A Sybase statement of a batch with its optional terminator.</summary>
public interface ISysStatementWithTermination : ITSqlsStatementWithTermination, ISysScriptStatement
{
}
