// Added: the first commit uses this type (Decorations here; 186, 187) but does not hold it; written from
// its callers. It is an AST interface (a procedure declared inside another routine) and belongs with the
// AST (056_MiberiaAnsiSqlAST), where the node types can implement it; it stands here, in the AST's
// namespace, until 056 takes it.
namespace Miberia.AnsiSql.AST;

/// <summary>A procedure defined inside the declarations of another routine.</summary>
public interface ISqlNestedProcedureDefinition : ISqlCompound
{
}
