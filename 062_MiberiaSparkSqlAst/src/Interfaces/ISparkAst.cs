// Added: the first commit uses this interface (SparkCompound and the other Spark node classes implement
// it) but does not hold it; written from its callers.
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast;

/// <summary>The root of every Spark SQL syntax node; Spark SQL builds on the Hive AST.</summary>
public interface ISparkAst : IHvAst
{
}
