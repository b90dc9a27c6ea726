using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Microsoft.Extensions.Logging;
using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.MemoryStorage;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.Jupyter.Parser;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Parsers = Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Task for loading SymbolTable
/// </summary>
[ExcludeFromCodeCoverage]
public class SymbolTableLoaderTask : SymbolTableLoaderTaskBase
{
    /// <summary>
    /// The logger factory instance, to be used with the memory storages.
    /// </summary>
    private readonly ILoggerFactory loggerFactory;

    /// <summary>
    /// Gets the issue resources for the Snowpark Migration Accelerator ETL (PySpark/Scala Spark to Snowflake conversion).
    /// </summary>
    /// <returns>
    /// An <see cref="IIssueResources"/> instance containing the Spark conversion issue definitions,
    /// which detail potential migration issues and recommended solutions when converting PySpark and Scala Spark workloads to Snowflake.
    /// </returns>
    protected override IIssueResources GetIssueResource => Assessment.IssueResources.SmaIssues.GetInstance(ewiCatalog);

    /// <summary>
    /// Gets the total count of symbol resolution errors from Python and Scala symbol tables.
    /// </summary>
    /// <returns>
    /// An integer representing the sum of errors from both the Python and Scala symbol tables,
    /// used to track conversion issues.
    /// </returns>
    protected override int SymbolErrorsCount => pySymbolTable.ErrorList.Count + sclSymbolTable.ErrorList.Count;

    /// <summary>
    /// Creates the Python and Scala symbol tables and loads their library and Spark symbols.
    /// </summary>
    protected override void CreateSymbolTableAndLoadSparkSymbols()
    {
        Logger?.LogInformation("[SMA] Start loading Python symbols");
        Repository pysymbolTableRepository = GetRepository();
        // A configured timeout of 0 means no limit (TimeSpan.MaxValue); any other value is read as
        // milliseconds, so 30000 gives a 30-second limit.
        var pySparkSymbolTableTimeout = taskParams.PySymbolTableTimeout == 0
            ? TimeSpan.MaxValue
            : TimeSpan.FromMilliseconds(taskParams.PySymbolTableTimeout);
        pySymbolTable = new PySymbolTable(pysymbolTableRepository, pySparkSymbolTableTimeout, Logger, false, false);
        pySymbolTable.LoadLib("ThirdPartyLibs");
        Logger?.LogInformation("[SMA] Done loading Python symbols");

        Logger?.LogInformation("[SMA] Start loading Scala symbols");
        // The Scala table gets its own repository on a fresh memory storage instead of the shared
        // Repository.Value that the Python table uses.
        Repository sclSymbolTableRepository = GetRepository(true);
        var sclSymbolTimeout = taskParams.SclSymbolTableTimeout == 0
            ? TimeSpan.MaxValue
            : TimeSpan.FromMilliseconds(taskParams.SclSymbolTableTimeout);
        // Same zero-means-unlimited rule as the Python timeout. Jar importing is turned off here.
        sclSymbolTable = new SclSymbolTable(sclSymbolTableRepository, Logger, sclSymbolTimeout);
        sclSymbolTable.LoadSparkSymbols(sclSymbolTableRepository);
        Logger?.LogInformation("[SMA] Done loading Scala symbols");
    }

    /// <summary>
    /// Loads all input sources into the symbol tables
    /// </summary>
    /// <param name="sources">Collection of source files to analyze</param>
    protected override void LoadSymbols(IReadOnlyCollection<AstSource> sources)
    {
        Logger?.LogInformation("[SMA] Start loading input source symbols:");
        // A dump flag that was never set counts as false.
        var hasDump = shouldGenerateDump ?? false;
        // Both filters exclude only the other language. Any source that is neither SclSource nor
        // PySource, such as a notebook, lands in both lists and is loaded into both tables.
        var pySources = sources.Where(s => s is not SclSource).ToList();
        var sclSources = sources.Where(s => s is not PySource).ToList();

        Logger?.LogInformation(ILoggerScope.IndentMessage(1, "[SMA] Start loading Python input source symbols:"));
        pySymbolTable.LoadSources(pySources, hasDump, rootOutputPath);
        Logger?.LogInformation(ILoggerScope.IndentMessage(1, "[SMA] Done loading Python input source symbols"));

        Logger?.LogInformation(ILoggerScope.IndentMessage(1, "[SMA] Start loading Scala input source symbols:"));
        // Unlike the Python load, the Scala load also receives the input root and the logger.
        sclSymbolTable.LoadSourceSymbols(inputPath, sclSources, hasDump, rootOutputPath, this.Logger);
        Logger?.LogInformation(ILoggerScope.IndentMessage(1, "[SMA] Done loading Scala input source symbols"));

        Logger?.LogInformation("[SMA] Done loading input source symbols");
    }

    /// <summary>
    /// Finds the parser and parses the file content based on the extension.
    /// </summary>
    /// <param name="filePath">The path of the file</param>
    /// <param name="content">The file content</param>
    /// <returns>Ast Source, null if no parser found.</returns>
    protected override AstSource ParseByExtension(string filePath, string content)
    {
        var packageName = NamesHelper.GetPackageName(filePath, inputPath);
        var extension = Path.GetExtension(filePath).ToLower();
        // Only the first non-whitespace character is checked. Any file whose content starts with
        // "{" counts as JSON whatever its extension.
        var isJsonNotebook = content.TrimStart().StartsWith("{"); // Usually means the notebook is a .ipynb
        // Arm order matters. The guarded ".scala" arm must stay above the plain one, or Databricks
        // Scala notebooks would reach the Scala parser. A ".py" or ".ipynb" file with the wrong
        // content shape, and ".python", ".sql" or ".dbxsql" files without JSON content, return
        // null. The extension is lower-cased first, so ".PY" matches ".py".
        return extension switch
        {
            ".ipynb" when isJsonNotebook => JupyterParser.Parse(content, filePath, packageName),
            ".py" when !isJsonNotebook => PythonParser.Parse(content, packageName),
            ".python" when isJsonNotebook => DatabricksParser.Parse(content, packageName),
            ".sql" when isJsonNotebook => DatabricksParser.Parse(content, packageName),
            ".dbxsql" when isJsonNotebook => DatabricksParser.Parse(content, packageName),
            ".scala" when isJsonNotebook => DatabricksParser.Parse(content, packageName),
            ".scala" => ScalaParse(filePath, content),
            _ => null
        };
    }

    /// <summary>
    /// Creates the filename extensions helper for Python/Scala project analysis.
    /// </summary>
    /// <returns>A PySclFileNameExtensions instance.</returns>
    protected override FilenameExtensionsBase CreateFileNameExtensionHelper()
    {
        return new Common.PySclFileNameExtensions();
    }

    /// <summary>
    /// Gets the repository for the symbol table, optionally backed by a separate memory storage to avoid locking errors.
    /// </summary>
    /// <returns>Repository for Symbol table.</returns>
    private Repository GetRepository(bool useMemoryStorage = false)
    {
        // Without memory storage, every caller shares the same Repository.Value instance.
        var repository = Repository.Value;
        if (useMemoryStorage)
        {
            // The second argument makes the container thread-safe. Each call builds a new
            // container and storage, so two calls never share state.
            var container = new CompositionContainer(new ApplicationCatalog(), true);
            var storage = new MemoryStorage.MemoryStorage(container, new Dictionary<string, string>());
            repository = new Repository(container, loggerFactory, storage);
        }

        return repository;
    }

    /// <summary>
    /// Parses a Scala source file into an AST.
    /// </summary>
    /// <param name="filePath">The file path being parsed.</param>
    /// <param name="content">The file content.</param>
    /// <returns>An AstSource representing the parsed Scala source.</returns>
    private AstSource ScalaParse(string filePath, string content)
    {
        // A new parser is built for every Scala file, with its parameters taken from the
        // composition container.
        var parser = new ScalaParser(Container.GetExportedValue<IScalaParserParams>());
        var result = parser.Parse(filePath, new Parsers.Buffers.StringBuffer(content));
        return result;
    }
}
