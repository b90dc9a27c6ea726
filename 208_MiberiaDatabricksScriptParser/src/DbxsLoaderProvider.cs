using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Databricks.Parser;
using Miberia.Databricks.Script.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Script.Parser;
using Miberia.Spark.Script.Parser;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Databricks.Script.Parser
{
    /// <summary>
    /// Loader Providers provide the implementation for the different languages.
    /// They are exposed with MEF and configure the pipeline that creates the trees.
    /// </summary>
    [
        Export(typeof(LoaderProvider))
    ]
    public class DbxsLoaderProvider : SparksLoaderProvider
    {
        /// <summary>
        /// Names this dialect to the Spark base provider; the rest of the loading pipeline is
        /// inherited unchanged.
        /// </summary>
        protected override string Flavor => "Databricks";

        /// <summary>
        /// A new parser is built per item, so nested-parser state is never shared between scripts.
        /// </summary>
        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        {
            return new DbxsParser(this.parsingErrorMessageCustomizer);
        }
    }
}
