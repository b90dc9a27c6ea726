// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.Ora.Sql.Ast;

/// <summary>A role of Oracle SQL nodes; the node classes implement it and callers take it as a member type.
/// The entries of JSON_OBJECT are the content of Snowflake's OBJECT_CONSTRUCT (OraJsonObjectReplacer).</summary>
public interface IOraJsonObjectExpr : IOraCompound, Miberia.AnsiSql.AST.ISqlJsonObjectContent
{
}
