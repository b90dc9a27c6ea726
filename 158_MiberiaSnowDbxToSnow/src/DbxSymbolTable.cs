// Added: the Databricks symbol table (namespaces Miberia.Databricks.SymbolTable and Miberia.Databricks.Loader, not
// in the first commit), written from its callers in this part: the loader context its semantic-analysis tasks are
// typed with (DbxSymbolLoaderContext), the table they import under the contract "Databricks" and the type solver
// the conversion contexts start with (DbxTypeSolver.Instance). Databricks SQL is Spark SQL, so they are the Spark
// ones (217) under the Databricks name.
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Spark.Loader;
using Miberia.Spark.SymbolTable;
using Miberia.Spark.SymbolTable.BuiltInSymbols;
using Zenletia.Common.Store;

namespace Miberia.Databricks.Loader
{
    public class DbxSymbolLoaderContext : SparkSymbolLoaderContext
    {
    }
}

namespace Miberia.Databricks.SymbolTable
{
    [Export("Databricks", typeof(ISqlSymbolTable))]
    public class DbxSymbolTable : SparkSymbolTable
    {
        [ImportingConstructor]
        public DbxSymbolTable(Repository repository, SparkBuiltInSymbolFactory factory, SparkUserProvidedSymbolFactory userProvidedLoader)
            : base(repository, factory, userProvidedLoader)
        {
        }

        public override string Language => "Databricks";
    }

    public static class DbxTypeSolver
    {
        public static SparkTypeSolver Instance => SparkTypeSolver.Instance;
    }
}
