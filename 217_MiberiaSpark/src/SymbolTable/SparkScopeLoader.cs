/*
 * Scope loader that keeps every behaviour of the Hv loader and also satisfies the Spark scope
 * loader interface.
 */
using Miberia.Common.SymbolTable;
using Miberia.Hv.SymbolTable;
using Miberia.Spark.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable
{
    public class SparkScopeLoader : HvScopeLoader, ISparkScopeLoader
    {
        /// <summary>
        /// Passes the repository, scope, key factory and default schema through to the Hv loader
        /// unchanged.
        /// </summary>
        public SparkScopeLoader(
            Zenletia.Common.Store.Repository repository,
            Miberia.Common.SymbolTable.Interfaces.IScope scope,
            AnsiSql.SymbolTable.SqlSymbolKeyFactory keyFactory,
            string defaultSchema)
            : base(repository, scope, keyFactory, defaultSchema)
        { }
    }
}
