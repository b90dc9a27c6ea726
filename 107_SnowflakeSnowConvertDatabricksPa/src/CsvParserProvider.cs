using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.Common.IO;

namespace Snowflake.SnowConvert.Databricks.Parser
{

    /// <summary>
    /// Export a LoaderProvider that loads the databricks parser.
    /// </summary>
    [Export(typeof(Zenletia.Common.Store.LoaderProvider))]
    public class DatabricksHiveLoaderProvider : LoaderProvider
    {
        private const byte LBraceByte = 0x7B;

        /// <summary>
        /// AllowDefault leaves the field null when no parameters are exported, and the parser
        /// accepts null.
        /// </summary>
        [Import(AllowDefault = true)]
        private Scala.Parser.IScalaParserParams scalaParserParams = null;

        // Define the flavor of the supported dbx notebooks.
        protected override string Flavor => "HiveSql";

        // Define supported .dbx extensions
        protected override IEnumerable<string> SupportedExtensions { get { yield return ".python"; yield return ".dbxsql"; } }

        protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
        {
            return new DatabricksParser(scalaParserParams);
        }
    }

    /// <summary>
    /// Export a LoaderProvider that loads the databricks spark parser.
    /// </summary>
    [Export(typeof(Zenletia.Common.Store.LoaderProvider))]
    public class DatabricksSparkLoaderProvider : LoaderProvider
    {
        private const byte LBraceByte = 0x7B;

        [Import(AllowDefault = true)]
        private Scala.Parser.IScalaParserParams scalaParserParams = null;

        [Import(AllowDefault = true)]
        private Python.Parser.IPythonParserParams pythonParserParams = null;

        // Define the flavor of the supported dbx notebooks.
        protected override string Flavor => "SparkSql";

        // Define supported .dbx extensions
        protected override IEnumerable<string> SupportedExtensions { get { yield return ".python"; yield return ".dbxsql"; } }

        protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
        {
            // Unlike the Hive provider, this passes Python parser parameters as well.
            return new DatabricksParser(scalaParserParams, pythonParserParams);
        }
    }
}
