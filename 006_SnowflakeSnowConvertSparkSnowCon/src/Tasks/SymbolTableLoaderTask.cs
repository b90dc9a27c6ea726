/*
 * Builds the Scala symbol table that later conversion steps query.
 * CreateSymbolTableAndLoadSparkSymbols makes a new in-memory repository, builds the table with a
 * timeout taken from the task parameters, and loads the Spark symbols into that repository.
 * LoadSymbols then adds the symbols of the parsed sources, optionally writing a dump under the
 * output path. The same sclSymbolTable field serves both steps and the error count, so the table
 * has to be created before the other two are used. ParseByExtension turns files into ASTs, sending
 * notebook-style JSON to the Jupyter or Databricks parser and plain Scala to the Scala parser.
 */
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.Scala.SymbolTable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Store;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Microsoft.Extensions.Logging;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Jupyter.Parser;
using Zenletia.Parsers.Coco.Buffers;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class SymbolTableLoaderTask : SymbolTableLoaderTaskBase
    {
        private readonly ILoggerFactory loggerFactory;
        public SymbolTableLoaderTask(ILoggerFactory loggerFactory)
        {
            this.loggerFactory = loggerFactory;

        }
        protected override IIssueResources GetIssueResource => SclIssueResources.GetInstance();

        protected override int SymbolErrorsCount => sclSymbolTable.ErrorList.Count;

        protected override void CreateSymbolTableAndLoadSparkSymbols()
        {
            var repository = GetRepository();
            // The timeout parameter is read as milliseconds, so a value of 30000 gives a 30-second
            // TimeSpan.
            TimeSpan symbolTableTimeOut = TimeSpan.FromMilliseconds(taskParams.SclSymbolTableTimeout);
            sclSymbolTable = new SclSymbolTable(repository, Logger, symbolTableTimeOut);

            Logger?.LogInformation("Loading spark symbols");
            // The Spark symbols go into the same repository the table was built on.
            sclSymbolTable.LoadSparkSymbols(repository);
            Logger?.LogInformation("Done loading spark symbols");
        }

        protected override void LoadSymbols(IReadOnlyCollection<AstSource> sources)
        {
            // A null dump setting counts as false, so no dump is written unless the setting is
            // explicitly enabled.
            bool generateDump = shouldGenerateDump ?? false;

            sclSymbolTable.LoadSourceSymbols(inputPath, sources, generateDump, rootOutputPath, Logger);
        }

        protected override AstSource ParseByExtension(string filePath, string content)
        {
            // Lowercasing lets "Main.SCALA" match ".scala".
            var extension = Path.GetExtension(filePath).ToLower();
            // Content counts as JSON when its first non-whitespace character is '{'. For example,
            // "  {\"cells\":[]}" is JSON, but "object Main" is not.
            var isJson = content.TrimStart().StartsWith("{");

            // The arms are tried in order, so a JSON ".scala" file goes to the Databricks parser
            // before the plain Scala arm can match. Any other extension, and a non-JSON ".ipynb",
            // ".python" or ".sql" file, yields null.
            var result = extension switch
            {
                ".ipynb" when isJson => JupyterParser.Parse(content, filePath, "Test"),
                ".python" when isJson => DatabricksParser.Parse(content, filePath),
                ".sql" when isJson => DatabricksParser.Parse(content, filePath),
                ".scala" when isJson => DatabricksParser.Parse(content, filePath),
                ".scala" => ScalaParse(filePath, content),
                _ => null
            };
            return result;
        }
        protected override FilenameExtensionsBase CreateFileNameExtensionHelper()
        {
            return new SclFileNameExtensions();
        }

        /// <summary>
        /// With the default argument a new Repository is built on MemoryStorage, so nothing is
        /// persisted. The shared Repository.Value comes back only when false is passed.
        /// </summary>
        private Repository GetRepository(bool useMemoryStorage = true)
        {
            Repository repository = Repository.Value;

            if (useMemoryStorage)
            {
                // Configure where to find the export.
                var compositionContainer = new CompositionContainer(
                    new ApplicationCatalog()
                );
                repository = new Repository(
                    compositionContainer,
                    loggerFactory,
                    new MemoryStorage(compositionContainer, new Dictionary<string, string>())
                );
            }

            return repository;
        }

        /// <summary>
        /// First() throws InvalidOperationException when the container exports no
        /// Common.ScalaParserParams. The parser is created fresh for each file.
        /// </summary>
        private AstSource ScalaParse(string filePath, string content)
        {
            // 027 exports a parser-params part too (the Python engine's); the Scala engine takes its own.
            var scalaParserParams = Container.GetExportedValues<IScalaParserParams>().OfType<Common.ScalaParserParams>().First();
            var scalaParser = new ScalaParser(scalaParserParams);
            // The raw file text is wrapped in a StringBuffer for the parser. The file path is
            // passed along with it to Parse.
            var buffer = new StringBuffer(content);
            SclSource source = scalaParser.Parse(filePath, buffer);
            return source;
        }
    }
}
