/*
 * Loads Tableau-style workbook (.twb) and data source (.tds) XML files into TblSource trees. The
 * exported provider hands out a fresh TblParser for each item. Both the file path entry and the
 * string entry use the same reader settings (DTDs ignored, whitespace skipped). Both share
 * ParseFromXmlReader, which records the XML declaration text and then passes the reader,
 * positioned on the root element, to TblDocument.ReadFrom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.Seldavex.AST;
using Snowflake.SnowConvert.Xml.AST;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace Snowflake.SnowConvert.Seldavex.TblParser
{
    /// <summary>
    /// The MEF export lets the host discover this provider as a LoaderProvider.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(LoaderProvider))]
    public class TblLoaderProvider : LoaderProvider
    {
        protected override IEnumerable<string> SupportedExtensions
        {
            get
            {
                yield return ".twb";
                yield return ".tds";
            }
        }

        protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
        {
            return new TblParser();
        }
    }

    public class TblParser : IRepoLoader
    {
        public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;


        /// <summary>
        /// Always returns true; file or XML errors surface as exceptions, not as a false result.
        /// </summary>
        public bool Load(string itemName, in LoadContext context, out LoaderResult result)
        {
            using var streamReader = new StreamReader(itemName);
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreWhitespace = true,
            };
            using (var reader = XmlReader.Create(streamReader, settings))
            {
                result = new(new TblSource(itemName, ParseFromXmlReader(reader)));
                return true;
            }
        }

        public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
        {
            // Runs the synchronous load and wraps its result in an already-completed task.
            Load(itemName, context, out var result);
            return Task.FromResult(result);
        }

        static TblDocument ParseFromXmlReader(XmlReader reader)
        {
            // Stays empty when the input has no XML declaration.
            string version = string.Empty;
            while (reader.Read())
                if (reader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    // A declaration body such as version="1.0" encoding="utf-8" becomes
                    // version='1.0' encoding='utf-8'.
                    version = reader.Value.Replace('"', '\'').Trim();
                    continue;
                }
                else if (reader.IsStartElement())
                    break;
            return TblDocument.ReadFrom(reader, XmEmit.Instance.LiteralFromString(version));
        }

        /// <summary>
        /// fileName only names the resulting source; it is never opened.
        /// </summary>
        public TblSource ParseFromString(string xmlContents, string fileName = "dummy.xml")
        {

            var reader = new StringReader(xmlContents);

            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreWhitespace = true
            };

            using (var xmlReader = XmlReader.Create(reader, settings))
            {

                var root = ParseFromXmlReader(xmlReader);

                return new TblSource(fileName, root);
            }
        }
    }
}
