// Added: the first commit uses this interface (SparkAtom implements it) but does not hold it; written
// from its callers.
namespace Miberia.Spark.Sql.Ast;

/// <summary>A Spark SQL token node (keyword, operator, punctuator ...).</summary>
public interface ISparkAtom : ISparkAst
{
}
