// Added: ISparkSymbolResolver is implemented by SparkSymbolResolver but the first commit does not hold it. The
// Spark resolver's contract: the Hive one (SparkSymbolResolver is an HvSymbolResolver), with nothing added.
using Miberia.Hv.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable.Interfaces;

public interface ISparkSymbolResolver : IHvSymbolResolver
{
}
