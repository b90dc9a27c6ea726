// Added: ISparkScopeLoader is used by SparkScopeLoader, SparkSymbolLoaderContext and ISparkSymbolTableLoader but
// the first commit does not hold it. The Spark scope loader's contract: the Hive one (SparkScopeLoader is an
// HvScopeLoader; the context's setter stores it as an IHvScopeLoader), with nothing added.
using Miberia.Hv.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable.Interfaces;

public interface ISparkScopeLoader : IHvScopeLoader
{
}
