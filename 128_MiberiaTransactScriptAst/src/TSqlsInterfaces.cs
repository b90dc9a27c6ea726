// Added: the interfaces ITSqlsAtom, ITSqlsCompound, ITSqlsComment (the bases of the T-SQL script tokens,
// nodes and comments), ITSqlsStatement (an empty statement or a statement of a batch) and
// ITSqlsStatementWithTermination (a statement with its terminator) are used by the first commit (this
// part, 160's parser, 099's converter) but not held by it; written from those callers.
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Transact.Script.Ast;

/// <summary>A T-SQL script token.</summary>
public interface ITSqlsAtom : IAtom
{
}

/// <summary>A T-SQL script node.</summary>
public interface ITSqlsCompound : ICompound
{
}

/// <summary>A T-SQL script comment (or the whitespace kept with the tokens).</summary>
public interface ITSqlsComment : IComment
{
}

/// <summary>A statement of a T-SQL batch (an empty statement, or a statement with its terminator).</summary>
public interface ITSqlsStatement : IScriptStat
{
}

/// <summary>A T-SQL statement of a batch with its optional terminator.</summary>
public interface ITSqlsStatementWithTermination : ITSqlsStatement, IScriptStatWithTermination
{
}
