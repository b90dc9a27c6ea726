/*
 * Converts each Scala source or notebook by running the Scala-to-Snow orchestrator over its tree.
 * Before any file is processed, the workspace repository is registered in the composition
 * container and the SQL engine's symbol table is initialised. For every item, Transform fills a
 * new PySclReplacerContext from the inherited task state: the converter, code model writer, symbol
 * table resolver, paths, project id and conversion status. It then hands that context to a new
 * orchestrator, which may replace the tree through ref. Pretty printing, to a file or to a string,
 * goes to PrettyPrintTask with the output encryption key.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.TransformationTask;
using Snowflake.SnowConvert.SparkSnow.Common;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class TransformationsTask : TransformationTaskBase
    {
        private readonly SclFileNameExtensions fileNameExtensionHandler;
        public TransformationsTask(IFileSystem fileSystem) : base(fileSystem, false)
        {
            fileNameExtensionHandler = new SclFileNameExtensions();
        }

        /// <summary>
        /// The SQL engine, which converts a notebook's SQL cells, keeps them in the workspace's repository and reads its
        /// symbol table (as 069's SQL literal task exports the one and initialises the other).
        /// </summary>
        protected override Task<bool> BeforeProcessingAsync()
        {
            // Registration runs before Init, and the base hook runs last, after both steps.
            System.ComponentModel.Composition.AttributedModelServices.ComposeExportedValue(Container, Repository.Value);
            snowConvert.SymbolTable.Init();
            return base.BeforeProcessingAsync();
        }

        protected override bool Transform(
            AstSource source,
            ref IAstSource item,
            ref AstSourceBuilder builder)
        {
            // The locator is taken from the original source and becomes the context's
            // CurrentFileLocator.
            AstLocatorToken locator = source.GetLocatorToken();
            return Transform(ref item, ref builder, source, locator);
        }

        protected override void PrettyPrintFile(IAstSource item, AstSourceBuilder builder)
        {
            // The file written is named after item.Name and placed relative to the input and
            // output paths.
            PrettyPrintTask.PrettyPrintSource(Logger,
                item, builder, item.Name, inputPath, outputPath, outputEncryptionKey);
        }

        /// <summary>
        /// This overload returns the printed text instead of writing a file, and applies the same
        /// encryption key.
        /// </summary>
        protected override string PrettyPrintSource(IAstSource item, AstSourceBuilder builder) =>
            PrettyPrintTask.PrettyPrint(item, builder, outputEncryptionKey: outputEncryptionKey);

        protected override FilenameExtensionsBase GetFileNameExtensionHandler()
        {
            return fileNameExtensionHandler;
        }

        private bool Transform(ref IAstSource root, ref AstSourceBuilder builder, AstSource itemInstance, AstLocatorToken locator)
        {
            // The value is looked up by the contract name "AssemblyCodeProcessorVersion". If
            // nothing is exported under that name, AssemblyCoreVersion stays null.
            Version? assemblyCoreVersion = Container.GetExportedValueOrDefault<Version>("AssemblyCodeProcessorVersion");
            // A new context is built for each file. ExtensionImportsWereAdded starts false,
            // ReaderFormat starts Undefined and ReaderReplacerFlags is fresh, so none of these
            // carry over from the previous file. IsNotebook is true only for a JsonSource. The
            // notebook cell location is read from the builder under a fixed long decoration key.
            var sclContext = new PySclReplacerContext
            {
                TransformationVisitors = transformationVisitors.Value,
                SnowConvert = snowConvert,
                CodeModelWriter = codeModelWriter,
                Logger = Logger,
                InputPath = inputPath,
                CurrentFileName = dbxExportedAliasNaming.GetSource(itemInstance.Name),
                CurrentFileLocator = locator,
                SclSymbolResolver = sclSymbolTable!.CreateSymbolResolver() as ISclSymbolResolver,
                OutputPath = outputPath,
                ConversionStatusData = conversionStatusData,
                ProjectId = projectId,
                ExtensionImportsWereAdded = false,
                IsNotebook = itemInstance is JsonSource,
                ReaderFormat = ReaderWriterFormat.Undefined,
                ReaderReplacerFlags = new ReaderReplacerFlags(),
                ItemInstance = builder,
                NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
                AssemblyCoreVersion = assemblyCoreVersion
            };
            // update symbol resolver with current source
            sclContext.SclSymbolResolver.Source = itemInstance as SclSource;

            // The orchestrator's result becomes the result of Transform.
            return ExecuteScalaOrchestrator(ref root, itemInstance, sclContext);
        }

        private bool ExecuteScalaOrchestrator(ref IAstSource root, AstSource sourceInstance, PySclReplacerContext snowCtx)
        {
            // A new orchestrator is created for every file, so it holds no state between files.
            var transformOrchestrator = new ScalaToSnowOrchestrator(snowCtx);
            return transformOrchestrator.Execute(ref root, sourceInstance);
        }
    }
}
