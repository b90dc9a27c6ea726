// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (the base IScriptTopLevelElement from 136 SqlParser, which uses it as one; ITopLevelElement
// from 218/219, whose script statement holds the nested parser's statement as one).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlTopLevelStatement : ISqlCompound, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ITopLevelElement
{
}
