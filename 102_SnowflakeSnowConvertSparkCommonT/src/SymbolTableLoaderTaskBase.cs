/*
 * Base task that builds a symbol table over a project's source files and reports problems as
 * issues. ExecuteTask first has the subclass create the table and load Spark symbols. It then
 * parses the files in sorted order and hands the parsed sources to LoadSymbols. A positive
 * SymbolErrorsCount afterwards registers a non-fatal error issue. Any exception in these steps
 * registers a critical issue, is logged and makes the task return false. Subclasses supply the
 * issue codes, the supported extensions, the per-file parser and the symbol loading.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Miberia.Common.Tasks.EFCustomTask;
using Analyzer;
using Python.SymbolTable;
using Scala.SymbolTable;
using SparkCommon.Assessment;
using SparkCommon.Contracts.Assessment;
using SparkCommon.Contracts.Issue;
using SparkCommon.Contracts.Tasks;
using SparkCommon.Issues;
using SparkCommon.Utils;
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;
using FilesHelper = Snowflake.SnowConvert.SparkCommon.Utils.FilesHelper;

[ExcludeFromCodeCoverage]
public abstract class SymbolTableLoaderTaskBase : CustomTaskBase
{
    [TaskParam]
    protected PySymbolTable pySymbolTable;

    [TaskParam]
    protected SclSymbolTable sclSymbolTable;

    /// <summary>
    /// Read in the constructor to pick the issue codes this task registers.
    /// </summary>
    protected abstract IIssueResources GetIssueResource { get; }

    /// <summary>
    /// Checked only after LoadSymbols has run.
    /// </summary>
    protected abstract int SymbolErrorsCount { get; }

    private readonly IAssessmentContext assessmentContext;

    [TaskParam(Required = true)]
    private readonly ICollection<string> filesToProcess;

    [TaskParam]
    private ICodeModelWriter codeModelWriter;

    [TaskParam(Required = true)]
    protected string inputPath;

    [TaskParam(Required = true)]
    protected string rootOutputPath;

    [TaskParam(Required = true)]
    protected bool? shouldGenerateDump;

    [TaskParam(Required = true)]
    protected readonly ITaskParams taskParams;

    [TaskParam(Required = true)]
    protected readonly IEwiCatalog ewiCatalog;

    protected SymbolTableLoaderTaskBase() : base("Load Symbol Table")
    {
        // These abstract members run before the derived constructor body, so an override must not
        // depend on fields set there. ??= keeps any value already assigned.
        issueResources ??= GetIssueResource;
        issueManager ??= new IssueManager(assessmentContext, Logger, ewiCatalog);
    }

    public override bool ExecuteTask()
    {
        try
        {
            // The table must exist before symbols from the parsed sources are loaded into it.
            CreateSymbolTableAndLoadSparkSymbols();
            // ToArray runs parsing fully before loading, so parse errors also land in the catch
            // below.
            var sources = ParseSourceFiles(filesToProcess).ToArray();
            LoadSymbols(sources);
            if (SymbolErrorsCount > 0)
            {
                // Symbol errors are reported but still count as success.
                GetAndRegisterIssue(issueResources.SymbolTableErrorIssueCode, projectId);
            }

            return true;
        }
        catch (Exception exception)
        {
            var ewiMessage = GetAndRegisterIssue(issueResources.SymbolTableCriticalIssueCode, projectId);
            Logger?.LogCritical(
                exception,
                "{EwiMessage}, Error message: {Message}",
                ewiMessage,
                exception.Message
            );
            // Returning false signals failure instead of propagating the exception.
            return false;
        }
    }

    protected abstract void LoadSymbols(IReadOnlyCollection<AstSource> sources);

    protected abstract void CreateSymbolTableAndLoadSparkSymbols();

    protected IEnumerable<AstSource> ParseSourceFiles(ICollection<string> sourceFiles)
    {
        Logger?.LogInformation($"[SMA] Start parsing source files:");
        // Sorting makes the parse and load order the same from run to run.
        var sortedFiles = sourceFiles.OrderBy(name => name).ToArray();
        var sources = new List<AstSource>();
        var fileNameExtensionHelper = CreateFileNameExtensionHelper();

        foreach (var file in sortedFiles)
        {
            Logger?.LogInformation($"[SMA] - Parsing file :" + file);
            var content = GetFileContent(file, fileNameExtensionHelper);
            // Null means the extension was unsupported. Such files are skipped without the "done"
            // log.
            if (content is not null)
            {
                var source = ParseByExtension(file, content);
                // A parse without a root is dropped, yet still logged as done.
                if (source?.Root != null)
                {
                    sources.Add(source);
                }
                Logger?.LogInformation("[SMA] - Done parsing file " + file);
            }
        }

        Logger?.LogInformation($"[SMA] Done parsing source files");
        return sources;
    }

    protected abstract AstSource ParseByExtension(string filePath, string content);

    private string GetFileContent(string filePath, FilenameExtensionsBase fileNameExtensionHelper)
    {
        var fileExtension = Path.GetExtension(filePath);

        // Unsupported extensions are warned about and return null, which the caller treats as a
        // skip.
        if (!fileNameExtensionHelper.IsFullSupportedExtension(fileExtension))
        {
            Logger?.LogWarning($"The file '{filePath}' will be ignored because " +
                               $"extension '{fileExtension}' is not supported.");
            return null;
        }

        return FilesHelper.ReadAllText(filePath);
    }

    protected abstract FilenameExtensionsBase CreateFileNameExtensionHelper();
}
