/*
 * Supplies a loader for .scala files, choosing the parser from the file's first byte: Databricks
 * for an opening brace, otherwise Scala with the imported parameters.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.Common.IO;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.Scala.Parser;

namespace Snowflake.SnowConvert.ScalaExtended
{
    [Export(typeof(Zenletia.Common.Store.LoaderProvider))]
    public class ScalaExtendedProvider : LoaderProvider
    {
        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".scala";
            }
        }

        /// <summary>
        /// With AllowDefault, composition leaves this null when no export exists, and the Scala
        /// parser then receives null.
        /// </summary>
        [Import(AllowDefault = true)]
        private IScalaParserParams scalaParserParams;
        private readonly int LBraceByte = '{';

        protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
        {
            // A one-byte buffer suffices because only the first byte is read; the stream closes
            // before the parser is returned.
            using (var fileStream = fileSystem.OpenFileStream(itemName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, bufferSize: 1, System.IO.FileOptions.SequentialScan, useAsync: false))
            {
                var firstByte = fileStream.ReadByte();
                // An empty file yields -1 from ReadByte, so it falls to the Scala parser.
                if (firstByte == LBraceByte)
                {
                    //if the first byte found on the file is "{" the parser is Databricks
                    return new DatabricksParser();
                }
                else
                {
                    return new ScalaParser(scalaParserParams);
                }
            }
        }
    }
}
