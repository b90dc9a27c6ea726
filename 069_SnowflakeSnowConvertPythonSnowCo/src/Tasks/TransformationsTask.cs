using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.TransformationTask;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Json = Snowflake.SnowConvert.Json.AST;
using Dbx = Snowflake.SnowConvert.Databricks.AST;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// Task for executing Python transformations across all files
/// </summary>
[ExcludeFromCodeCoverage]
public partial class TransformationsTask : TransformationTaskBase
{
    /// <summary>
    ///The file name and extension handler for Python project
    /// </summary>
    private readonly PySclFileNameExtensions fileNameExtensionHandler;

    /// <summary>
    /// Gets or sets the Sql Elements Info of all the elements analyzed by the assessment.
    /// </summary>
    [TaskParam(Required = true)]
    private SqlElementsInfoData? sqlElementsInfoData;

    /// <summary>
    /// Gets or sets the mapping dictionaries containing transformation mappings.
    /// </summary>
    [TaskParam(Required = true)]
    private IMappingDictionaries mappingDictionaries = null!;

    /// <summary>
    /// The EWI catalog containing all known transformation issues and their descriptions.
    /// </summary>
    [TaskParam(Required = true)]
    private IEwiCatalog ewiCatalog = null!;

    /// <summary>
    /// The execution mode determining when transformation issues are reported.
    /// </summary>
    [TaskParam(Required = true)]
    private ExecutionMode? ExecutionModeValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformationsTask"/> class.
    /// </summary>
    public TransformationsTask() : this(new FileSystem(), true)
    { }

    public TransformationsTask(IFileSystem fileSystem, bool parallelize) : base(fileSystem, parallelize)
    {
        fileNameExtensionHandler = new PySclFileNameExtensions();
    }

    /// <summary>
    /// Transform the file using the Python to Snow orchestrator.
    /// </summary>
    /// <param name="source">The source to be transformed.</param>
    /// <param name="item">The item.</param>
    /// <param name="builder">The file builder.</param>
    /// <returns>True if any transformation was performed.</returns>
    protected override bool Transform(AstSource source, ref IAstSource item, ref AstSourceBuilder builder)
    {
        // The item's name becomes the file path used for naming and for the package name.
        var filename = item.Name;
        return Transform(ref item, ref builder, source, filename);
    }

    /// <summary>
    /// Performs the pretty print of the file.
    /// </summary>
    /// <param name="item">The root item.</param>
    /// <param name="builder">The source builder.</param>
    protected override void PrettyPrintFile(IAstSource item, AstSourceBuilder builder)
    {
        PrettyPrintHelper.PrettyPrintSource(Logger, item, builder, item.Name, inputPath, outputPath, outputEncryptionKey);
    }

    /// <summary>
    /// Performs the pretty print of the file.
    /// </summary>
    /// <param name="item">The root item.</param>
    /// <param name="builder">The source builder.</param>
    /// <returns>The transformed source.</returns>
    protected override string? PrettyPrintSource(IAstSource item, AstSourceBuilder builder)
    {
        return PrettyPrintHelper.PrettyPrintSource(item, builder, outputEncryptionKey);
    }

    /// <summary>
    /// Gets the file name extension handler for this project type.
    /// </summary>
    /// <returns>The FilenameExtensionsBase instance for filtering source files.</returns>
    protected override FilenameExtensionsBase GetFileNameExtensionHandler()
    {
        return fileNameExtensionHandler;
    }

    /// <summary>
    /// Transform the input file.
    /// </summary>
    /// <param name="root">The root node to transform.</param>
    /// <param name="builder">The root builder.</param>
    /// <param name="source">The source based on the root node.</param>
    /// <param name="filename">The complete path of the file.</param>
    /// <returns>True if any transformation was performed.</returns>
    private bool Transform(ref IAstSource root, ref AstSourceBuilder builder, AstSource source, string filename)
    {
        // The context's current file name comes from the alias lookup, while the package name
        // below is still computed from the raw path.
        var currentFileName = dbxExportedAliasNaming.GetSource(filename!);
        var packageName = NamesHelper.GetPackageName(filename, inputPath);
        // GetExportedValue throws unless exactly one SqlFlavor export exists. The version lookup
        // below yields null when nothing is exported.
        var sqlFlavor = Container.GetExportedValue<SqlFlavor>("SqlFlavor");
        var assemblyCodeProcessorVersion = Container.GetExportedValueOrDefault<Version>("AssemblyCodeProcessorVersion");
        var (pySymbolResolver, sclSymbolResolver) = TaskUtils.CreateResolvers(source, pySymbolTable, sclSymbolTable);

        // The whole context, including the reader flags, the import flag and the Dbx element data,
        // is built fresh for each file, so no per-file state carries over to the next file.
        var context = new SmaReplacerContext(sqlFlavor, null, assemblyCodeProcessorVersion)
        {
            TransformationVisitors = transformationVisitors.Value,
            CodeModelWriter = codeModelWriter,
            Logger = Logger,
            InputPath = inputPath,
            InputFolderName = FileSystemUtils.GetDirectoryName(inputPath),
            CurrentFileName = currentFileName,
            PySymbolResolver = pySymbolResolver,
            SclSymbolResolver = sclSymbolResolver,
            OutputPath = outputPath,
            PythonCurrentPackageName = packageName,
            ScalaCurrentPackageName = string.Empty,
            ConversionStatusData = conversionStatusData,
            SqlElementsInfoData = this.sqlElementsInfoData,
            MappingDictionaries = mappingDictionaries,
            ProjectId = this.projectId,
            ExtensionImportsWereAdded = false,
            IsNotebook = source is Json.AST.JsonSource,
            ReaderReplacerFlags = new ReaderReplacerFlags(),
            ItemInstance = builder,
            NotebookCellLocationDecoration = builder.GetDecoration<(int index, int line, int offset, int length)>(638580215149252970L),
            EwiCatalog = ewiCatalog,
            SnowConvert = this.snowConvert,
            ConversionStatusDbxElementsData = new PythonConversionStatus().LoadDbxElements(),
            ExecutionMode = ExecutionModeValue ?? ExecutionMode.Hybrid
        };

        return ExecutePythonOrchestrator(ref root, source, context);
    }

    /// <summary>
    /// Executes transformation through the new orchestrator pattern.
    /// </summary>
    /// <param name="root">The root node to transform.</param>
    /// <param name="source">The source AST.</param>
    /// <param name="snowCtx">The transformation context.</param>
    /// <returns>True if any transformation was performed.</returns>
    private bool ExecutePythonOrchestrator(ref IAstSource root, AstSource source, IPySclReplacerContext snowCtx)
    {
        // A new orchestrator is created for every file, and it runs without a session.
        var orchestrator = new PythonToSnowOrchestrator(snowCtx, Container);
        return orchestrator.Execute(ref root, source);
    }

    /// <summary>
    /// Copies a commented file to the output directory.
    /// </summary>
    private void CopyCommentedFile(string fileName)
    {
        // Only the output root is ensured here.
        if (!Directory.Exists(outputPath))
        {
            Directory.CreateDirectory(outputPath);
        }
        // The path is taken relative to the input root, so the copy keeps the input folder layout
        // under the output path.
        var newPath = PathsHelper.TrimStartPath(fileName, inputPath);
        var destFileName = Path.Combine(outputPath, newPath);
        SparkCommon.Utils.FilesHelper.CopyFile(fileName, destFileName);
    }
}
