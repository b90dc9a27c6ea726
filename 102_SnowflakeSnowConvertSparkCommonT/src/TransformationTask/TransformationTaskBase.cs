/*
 * Runs the transformation stage over each parsed source item and writes the converted output under
 * outputPath. UpdateItem first skips the item when conversion is disabled, the name is in
 * filesToIgnore, or the subclass's extension handler does not fully support the extension. Non-SQL
 * items with no fatal or custom errors go through the subclass's Transform, an optional Dbx
 * notebook write, and then PrettyPrintFile. SQL items are copied verbatim when they have no Root;
 * otherwise they are converted by snowConvert and the result is written. Every path returns the
 * builder, and AfterExecuteAsync marks the progress descriptor completed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts.AssessmentModel;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Logging;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using FilesHelper = Snowflake.SnowConvert.SparkCommon.Utils.FilesHelper;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.TransformationTask
{
    [ExcludeFromCodeCoverage]
    public abstract class TransformationTaskBase : ItemsTaskBase
    {
        [TaskParam]
        protected ICodeModelWriter codeModelWriter;

        [TaskParam]
        protected PySymbolTable pySymbolTable;

        [TaskParam]
        protected SclSymbolTable sclSymbolTable;

        [TaskParam(Required = true)]
        protected string inputPath;

        [TaskParam(Required = true)]
        protected string outputPath;

        [TaskParam(Required = true)]
        protected System.Lazy<TransformationVisitors> transformationVisitors;

        [TaskParam(Required = true)]
        protected ConversionStatusData conversionStatusData;

        [TaskParam(Required = false)]
        protected readonly string outputEncryptionKey;

        private readonly IFileSystem fileSystem;

        [TaskParam(Required = true)]
        private SingleProgressDescriptor processingProgressDescriptor;

        [TaskParam(Required = true)]
        private readonly ITaskParams taskParams;

        [TaskParam(Required = true)]
        private HashSet<string> filesToIgnore;

        [TaskParam(Required = true)]
        protected SnowConvertLight snowConvert;

        [TaskParam(Required = true)]
        private readonly ICollection<string> filesToProcess;

        [TaskParam(Required = true)]
        private readonly IOriginFilePathHelper dbcOriginFilePathHelper;
        [TaskParam(Required = true)]
        protected readonly DbxExportedAliasNamingUtils dbxExportedAliasNaming;

        [TaskParam(Required = true)]
        protected readonly DateTime? initialTime;

        /// <summary>
        /// Returning false stops UpdateItem before anything is written for the item. Because item
        /// and builder are passed by ref, a replacement made here is what the notebook writer and
        /// PrettyPrintFile receive.
        /// </summary>
        protected abstract bool Transform(AstSource source, ref IAstSource item, ref AstSourceBuilder builder);

        protected abstract void PrettyPrintFile(IAstSource item, AstSourceBuilder builder);

        /// <summary>
        /// Returns the printed text instead of writing it, so WriteConvertedDbxNotebook can reshape
        /// it before writing.
        /// </summary>
        protected abstract string PrettyPrintSource(IAstSource item, AstSourceBuilder builder);

        protected abstract FilenameExtensionsBase GetFileNameExtensionHandler();

        /// <summary>
        /// The base receives the fixed stage name "Transformation" and the parallelize flag.
        /// </summary>
        protected TransformationTaskBase(IFileSystem fileSystem, bool parallelize) : base("Transformation", parallelize)
        {
            this.fileSystem = fileSystem;
        }

        public override RepositoryItemBuilder UpdateItem(
            IAstSource item,
            ref AstSourceBuilder builder)
        {
            // The item name drives the ignore lookup, the extension check and the mapping from
            // inputPath to outputPath.
            var filePath = item.Name;
            var astSource = item as AstSource;
            // When conversion is disabled, nothing is written for any item, not even a copy of the
            // input.
            if (taskParams.DisableConversion)
            {
                return builder;
            }

            if (!ShouldProcessThisFile(filePath))
            {
                return builder;
            }

            if (!SqlUtils.IsSqlFile(filePath))
            {
                /* If any conversion error from assessment stage was found, it must be not parsed, to prevent empty output files */
                if (SourceUtils.HasFatalErrors(item) || HasCustomErrors(item))
                {
                    return builder;
                }

                if (!Transform(astSource, ref item, ref builder))
                {
                    return builder;
                }

                WriteConvertedDbxNotebook(item, builder);
                PrettyPrintFile(item, builder);

                return builder;
            }

            // A SQL item whose Root is null has no tree to convert, so its original text is copied
            // unchanged to the mapped output path.
            if (astSource.Root is null)
            {
                /* Its a SQL file but its not valid for convert */
                var newFullPath = PrettyPrintTaskHelper.GetFilePath(filePath, inputPath, outputPath);
                var fileContents = fileSystem.File.ReadAllText(astSource.Name);
                FilesHelper.CreateFile(newFullPath, fileContents);
                return builder;
            }

            /* Its a valid SQL file, lets convert it */
            try
            {
                // Any exception from conversion or from writing the file is swallowed, so that
                // item gets no further handling and the task continues with the other items.
                snowConvert.Convert(
                        astSource,
                        out string convertedSQL);

                FilesHelper.CreateFile(
                    PrettyPrintTaskHelper.GetFilePath(filePath, inputPath, outputPath),
                    convertedSQL);
            }
            catch (Exception)
            {
                return builder;
            }

            return builder;
        }

        protected override Task AfterExecuteAsync()
        {
            // The shared progress descriptor is completed before the base class finishes its own
            // after-execute work.
            processingProgressDescriptor.UpdateState(ProgressStatus.Completed);
            return base.AfterExecuteAsync();
        }

        private static bool HasCustomErrors(IAstSource astSource)
        {
            // Only PySource items can carry custom errors, so every other source type reports
            // none.
            if (astSource is not PySource pySource)
            {
                return false;
            }
            return pySource.HasCustomError();
        }


        private bool ShouldProcessThisFile(string fileName)
        {
            if (filesToIgnore.Contains(fileName))
            {
                return false;
            }
            // GetExtension includes the leading dot, for example ".py" for "job.py", and that is
            // the form the handler checks.
            var fileExtension = fileSystem.Path.GetExtension(fileName);
            if (!GetFileNameExtensionHandler().IsFullSupportedExtension(fileExtension))
            {
                return false;
            }

            return true;
        }

        private void WriteConvertedDbxNotebook(IAstSource item, AstSourceBuilder builder)
        {
            // Only items that the alias naming utility recognises as temporal Dbx notebooks get
            // this extra output; all other items return immediately.
            if (!dbxExportedAliasNaming.IsEngineTemporalDbxNotebook(item.Name))
            {
                return;
            }

            var dbxWriter = new DbxExportedWriter(Logger);
            var prettyConvertedCode = PrettyPrintSource(item, builder);

            // The working folder name is built from the run's initial time, so all notebooks from
            // one run share one folder.
            var workingDirectoryName = GetWorkingDirectoryName();
            var targetFilePath = dbxWriter.GenerateTargetFilePath(item.Name, workingDirectoryName, outputPath, inputPath, fileSystem);

            // With the Jupyter manager inactive, the printed code goes through dbxWriter.Convert
            // and keeps the generated path. With it active, the code is written unchanged but
            // under a notebook extension.
            if (!EnableJupyterConversionManager.IsActive)
            {
                prettyConvertedCode = dbxWriter.Convert(prettyConvertedCode);
            }
            else
            {
                // Only the text after the last dot is replaced, so "out/a.b.py" becomes
                // "out/a.b.ipynb".
                var targetFileExtensionIndex = targetFilePath.LastIndexOf('.');
                targetFilePath = targetFilePath.Substring(0, targetFileExtensionIndex) + ".ipynb";
            }
            dbxWriter.Write(targetFilePath, prettyConvertedCode);
        }

        private string GetWorkingDirectoryName()
        {
            // Requires initialTime to have a value, because .Value is read directly. The time is
            // passed as the single argument to the folder-name format string.
            return string.Format(FolderNames.ConvertedNotebooksWorkingFolderName.StringFormat, initialTime.Value);
        }
    }
}
