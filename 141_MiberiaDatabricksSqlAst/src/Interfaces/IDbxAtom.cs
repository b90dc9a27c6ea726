// Added: the first commit uses this interface (DbxAtom implements it) but does not hold it; written from
// its callers.
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast;

/// <summary>A Databricks SQL token node (keyword, operator, punctuator ...).</summary>
public interface IDbxAtom : ISparkAtom, IDbxAst
{
}
