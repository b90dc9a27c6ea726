// Added: the first commit uses this interface (DbxCompound and DbxDeltaTableReference implement it) but
// does not hold it; written from its callers.
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast;

/// <summary>A Databricks SQL node made of child members.</summary>
public interface IDbxCompound : ISparkCompound, IDbxAst
{
}
