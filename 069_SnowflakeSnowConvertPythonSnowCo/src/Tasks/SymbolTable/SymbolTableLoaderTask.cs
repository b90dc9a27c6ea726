/*
 * Builds and fills the Python symbol table for the input files.
 * CreateSymbolTableAndLoadSparkSymbols creates the PySymbolTable and loads the "ThirdPartyLibs"
 * library into it. LoadSymbols then adds the parsed user sources to that same table.
 * ParseByExtension selects a Jupyter, Python or Databricks parser by file extension, and
 * SymbolErrorsCount reports the table's error list.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using PyParser = Snowflake.SnowConvert.Python.Parser;
using JupyterParser = Snowflake.SnowConvert.Jupyter.Parser;
using DatabricksParser = Snowflake.SnowConvert.Databricks.Parser;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks.SymbolTable;

[ExcludeFromCodeCoverage]
public class SymbolTableLoaderTask : SymbolTableLoaderTaskBase
{
    protected override IIssueResources GetIssueResource => IssueResources.SmaIssues.GetInstance();
    /// <summary>
    /// This reads the table that CreateSymbolTableAndLoadSparkSymbols stores, so it is meaningful
    /// only after that method has run.
    /// </summary>
    protected override int SymbolErrorsCount => GetSymbolTable<PySymbolTable>().ErrorList.Count;

    protected override void CreateSymbolTableAndLoadSparkSymbols()
    {
        var repo = Repository.Value;
        // The timeout is configured in milliseconds; for example, a setting of 30000 gives a
        // 30-second TimeSpan. The cast throws InvalidCastException if taskParams does not
        // implement ICustomExecutionParams.
        var timeout = TimeSpan.FromMilliseconds(((ICustomExecutionParams)taskParams).PySymbolTableTimeout);
        symbolTable = new PySymbolTable(repo, timeout, Logger, false, false, true);
        Logger?.LogInformation("Loading spark symbols");
        // Library symbols are loaded here, before any user sources are added through LoadSymbols.
        GetSymbolTable<PySymbolTable>().LoadLib("ThirdPartyLibs");
        Logger?.LogInformation("Done loading spark symbols");
    }

    protected override void LoadSymbols(IReadOnlyCollection<AstSource> sources)
    {
        // An unset shouldGenerateDump counts as false, so no dump is requested.
        GetSymbolTable<PySymbolTable>().LoadSources(sources, shouldGenerateDump.GetValueOrDefault(), rootOutputPath);
    }

    protected override AstSource ParseByExtension(string filePath, string content)
    {
        // The package name is used as a parser argument; for notebooks it is passed twice.
        var packageName = NamesHelper.GetPackageName(filePath, inputPath);
        var extension = Path.GetExtension(filePath);
        AstSource result;
        // Path.GetExtension keeps the leading dot, so "job.py" yields ".py". Matching is
        // case-sensitive, so ".PY" falls through to the default case.
        switch (extension)
        {
            case ".ipynb":
                result = JupyterParser.JupyterParser.Parse(content, packageName, packageName);
                break;
            case ".py":
                result = PyParser.PythonParser.Parse(content, packageName);
                break;
            // All three extensions go to the Databricks parser.
            case ".python":
            case ".scala":
            case ".sql":
                result = DatabricksParser.DatabricksParser.Parse(content, packageName);
                break;
            default:
                // Any unrecognised extension yields null rather than an exception.
                result = null;
                break;
        }

        return result;
    }

    protected override FilenameExtensionsBase CreateFileNameExtensionHelper()
    {
        return new PySclFileNameExtensions();
    }
}
