/*
 * Makes the inherited symbol table loader contract expose its scope loader as a Spark-specific
 * one.
 */
using Miberia.AnsiSql.Loader;
using Miberia.Spark.SymbolTable.Interfaces;

namespace Miberia.Spark.Loader
{
    public interface ISparkSymbolTableLoader : ISymbolTableLoader
    {
        new ISparkScopeLoader SymbolTableLoader { get; set; }
    }
}
