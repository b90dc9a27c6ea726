// Added: the first commit uses this interface (SparkCompound, SparkFileFromElement and
// SparkQueryParameterNameExpr implement it) but does not hold it; written from its callers.
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast;

/// <summary>A Spark SQL node made of child members.</summary>
public interface ISparkCompound : IHvCompound, ISparkAst
{
}
