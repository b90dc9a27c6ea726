/*
 * Symbol resolver that keeps the Hv resolver's behaviour and also implements the Spark resolver
 * interface.
 */
using Miberia.Common.SymbolTable;
using Miberia.Hv.SymbolTable;
using Miberia.Spark.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable
{
    public class SparkSymbolResolver : HvSymbolResolver, ISparkSymbolResolver
    {
        /// <summary>
        /// Passes every argument, including the logger, straight to the Hv resolver.
        /// </summary>
        public SparkSymbolResolver(Miberia.Common.SymbolTable.Interfaces.IScope scope, Zenletia.Common.Store.Repository repository, AnsiSql.SymbolTable.SqlSymbolKeyFactory keyFactory, string defaultSchema, Microsoft.Extensions.Logging.ILogger logger)
            : base(scope, repository, keyFactory, defaultSchema, logger)
        { }
    }
}
