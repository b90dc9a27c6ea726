// Added: the first commit uses this interface (the Databricks node interfaces build on it) but does not
// hold it; written from its callers.
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast;

/// <summary>The root of every Databricks SQL syntax node; Databricks SQL builds on the Spark SQL AST.</summary>
public interface IDbxAst : ISparkAst
{
}
