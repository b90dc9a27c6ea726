// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.
/// A declaration item is a top-level statement of its block (SqlDeclarationItemWithSemiColon holds it as
/// its ISqlTopLevelStatement Item; SqlParser.CreateDeclarationItemWithSemiColon casts it so).</summary>
public interface ISqlDeclarationItem : ISqlTopLevelStatement
{
}
