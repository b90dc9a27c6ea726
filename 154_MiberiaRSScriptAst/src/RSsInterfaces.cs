// Added: RSsInterfaces of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using SnowFlake.Common.Script.Ast;

namespace Miberia.RS.Script.Ast;

/// <summary>A statement of an Ansi script unit (a statement with its terminator, or an empty statement).</summary>
public interface IRSsScriptStatement : IScriptStat
{
}

/// <summary>An Ansi script node that can stand as a top-level element of a statement.</summary>
public interface IRSsScriptTopLevelStatement : IScriptTopLevelElement
{
}
