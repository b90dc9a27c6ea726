/*
 * MEF-exported loader provider that registers the "SparkSQL" flavor for files ending in .sql.
 * CreateLoader ignores the item name, host and file system, and returns a new SparksParser with no
 * error message customizer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.Common.IO;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
    [Export(typeof(LoaderProvider))]
    public class SparksLoaderProvider : LoaderProvider
    {
        protected override string Flavor => "SparkSQL";

        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".sql";
            }
        }

        protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
        {
            return new SparksParser(null);
        }
    }
}
