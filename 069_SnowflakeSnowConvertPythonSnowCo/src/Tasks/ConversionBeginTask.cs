/*
 * Runs once per source before conversion to decide whether the file is handled, record its parse
 * outcome and log any parse errors. UpdateItem first drops ignored files and unsupported
 * extensions and adds the rest to filesToProcess. It then combines the tree's own errors, the
 * Python mixed-indentation check and the SQL-file test into a Parsed or NotParsed result for the
 * shared input summary. BeforeExecuteAsync and AfterExecuteAsync mark parsing as started and then
 * finished, and start the processing progress. Shared collections and the counter change under one
 * static lock because items may run in parallel.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Common.Utils.Progress;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.PythonSnow;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Logging;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public partial class ConversionBeginTask : ItemsTaskBase
    {
        /// <summary>
        /// Used only for the extension lookup in ShouldProcessThisFile.
        /// </summary>
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Decides which extensions count as fully supported; files with any other extension are
        /// returned without a parse result.
        /// </summary>
        private readonly PySclFileNameExtensions fileNameExtensionHandler;


        /// <summary>
        /// Counts the files whose parse succeeded; Parsed increments it under LockObj.
        /// </summary>
        [TaskParam(Required = true)]
        private int? parsedFilesCount = 0;

        [TaskParam(Required = true)]
        private SingleProgressDescriptor parsingProgressDescriptor;

        [TaskParam(Required = true)]
        private SingleProgressDescriptor processingProgressDescriptor;

        [TaskParam(Required = true)]
        private Lazy<TransformationVisitors> transformationVisitors;

        [TaskParam(Required = true)]
        protected IFileIdStorage fileIdStorage;

        /// <summary>
        /// Checked by exact match against the item name before any other test.
        /// </summary>
        [TaskParam(Required = true)]
        private ISet<string> filesToIgnore;

        /// <summary>
        /// Filled by this task with each accepted file name; additions happen under LockObj.
        /// </summary>
        [TaskParam(Required = true)]
        private readonly ICollection<string> filesToProcess;

        [TaskParam(Required = true)]
        private readonly DbxExportedAliasNamingUtils dbxExportedAliasNaming;

        public ConversionBeginTask(IFileSystem fileSystem, bool parallelize) : base("Conversion begin", parallelize)
        {
            this.fileSystem = fileSystem;
            fileNameExtensionHandler = new PySclFileNameExtensions();
        }

        /// <summary>
        /// Always returns the builder it was given. Its real work is side effects on
        /// filesToProcess, the input summary, the parsed counter and the log.
        /// </summary>
        public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
        {
            string filePath = item.Name;
            var astSource = item as AstSource;

            if (!ShouldProcessThisFile(filePath))
            {
                return builder;
            }
            // The alias-mapped name, not the raw item name, is used for the summary and for every
            // log message.
            string fileName = dbxExportedAliasNaming.GetSource(filePath);
            bool isSqlFile = SqlUtils.IsSqlFile(fileName);
            bool hasCustomErrors = HasCustomErrors(astSource);
            // Parsed runs first, so the counter also counts a clean tree that is a SQL file or has
            // custom errors. The result is Parsed only when all three conditions hold, so a SQL
            // file is always NotParsed.
            ParseResult parseResult = Parsed(astSource) && !hasCustomErrors && !isSqlFile ? ParseResult.Parsed : ParseResult.NotParsed;
            InputSumarySingleton.GetInstance().inputSummary.UpdateFileParseResult(fileName, parseResult);
            // Errors are logged only when the helper's boolean result is true, and only the
            // filtered list it returns is logged.
            if (!astSource.Errors.IsDefaultOrEmpty && GetErrorsWithoutInconsistencies(astSource.Errors, out var nonInconsistentErrors, out var nonInconsistentErrorsAmount))
            {
                // Example: with 1 error the log says "There is 1 parsing error in the file"; with
                // 3 it says "There are 3 parsing errors in the file".
                var isWere = nonInconsistentErrorsAmount == 1 ? "is":"are";
                var errorErrors = nonInconsistentErrorsAmount == 1 ? "error":"errors";
                // The lock keeps the summary line and its per-error lines together when items are
                // handled in parallel.
                lock (LockObj){
                    var parsingGeneratedErrorsMessage = $"There {isWere} {nonInconsistentErrorsAmount} parsing {errorErrors} in the file {fileName}";
                    Logger?.LogError(LogFormat, fileName, LoggingConstants.ColonSignSeparator, parsingGeneratedErrorsMessage);
                    foreach (var error in nonInconsistentErrors)
                    {
                        RegisterParsingError(error, fileName);
                    }
                }
            }

            // SQL files are marked NotParsed above but skip this message.
            if (parseResult.Equals(ParseResult.NotParsed) && !isSqlFile)
            {
                var errorMessage = "has errors";
                // Custom errors only arise for PySource trees (see HasCustomErrors). In every
                // other case the message is built from the pretty-printed tree.
                if(hasCustomErrors){
                    errorMessage = "The file can't be parsed because it has mixed indentation.";
                }else{
                    errorMessage = ParsingErrorsUtils.GetParsingErrorMessage(PrintSource(astSource), fileName);
                }
                Logger?.LogError(LogFormat, fileName, LoggingConstants.ColonSignSeparator, errorMessage);
            }

            return builder;
        }

        /// <summary>
        /// Marks parsing as in progress before any item is processed.
        /// </summary>
        protected override Task<bool> BeforeExecuteAsync()
        {
            parsingProgressDescriptor.UpdateState(ProgressStatus.InProgress);
            return base.BeforeExecuteAsync();
        }

        /// <summary>
        /// Finishes parsing progress and then starts processing progress, after all items have run.
        /// </summary>
        protected override Task AfterExecuteAsync()
        {
            parsingProgressDescriptor.UpdateState(ProgressStatus.Finished);
            processingProgressDescriptor.UpdateState(ProgressStatus.InProgress);
            return base.AfterExecuteAsync();
        }

        /// <summary>
        /// Appends two options to the base directory string, setting both loaded and stored item
        /// retention to zero.
        /// </summary>
        protected override string InitRepositoryDirectory()
        {
            return $"{base.InitRepositoryDirectory()};LoadedItemRetention=0;StoredItemRetention=0";
        }

        private static bool HasCustomErrors(AstSource astSource)
        {
            if(astSource is not PySource mcSource)
            {
                return false;
            }
            return mcSource.HasCustomError();
        }

        /// <summary>
        /// Scala sources use the Scala printer; every other source falls through to the Python
        /// printer.
        /// </summary>
        private static string PrintSource(AstSource astSource)
        {
            if(astSource is SclSource)
            {
                return  PrettyPrintUtils.SclPrettyPrint(astSource, false);
            }
            return PrettyPrintUtils.PyPrettyPrint(astSource, false);
        }
        private Lazy<TransformationVisitors> InitTransformationVisitors()
        {
            return new Lazy<TransformationVisitors>(() => new TransformationVisitors(Container));
        }

        /// <summary>
        /// Rejects ignored names and extensions that are not fully supported. An accepted file is
        /// added to filesToProcess before returning true, so calling this changes state.
        /// </summary>
        private bool ShouldProcessThisFile(string fileName)
        {
            if (filesToIgnore.Contains(fileName)){
                return false;
            }
            var extension = fileSystem.Path.GetExtension(fileName);
            if (!fileNameExtensionHandler.IsFullSupportedExtension(extension))
            {
                return false;
            }

            lock (LockObj)
            {
                filesToProcess.Add(fileName);
            }
            return true;
        }

        private void RegisterParsingError(ParseError error, string fileName)
        {
            var file = System.IO.Path.GetFileName(fileName);
            var fileId = fileIdStorage.Get(file);
            var errorMessageFormat = $"[SMA] {fileId}({error.Line}, {error.Column}): {error.Message[0]} ";
            Logger?.LogError("{FileName}{Separator}{Message}", fileName, "₡", errorMessageFormat);
        }

        /// <summary>
        /// A tree counts as parsed only if its root is non-null and not an error and its error list
        /// is empty. Each success raises parsedFilesCount under the lock.
        /// </summary>
        private bool Parsed(AstSource astSource)
        {
            if (astSource.Root == null || astSource.Root.IsError || astSource.Errors.Any())
            {
                return false;
            }
            lock (LockObj)
            {
                parsedFilesCount++;
            }
            return true;
        }

        /// <summary>
        /// Static, so one lock is shared by every instance of this task, not only by the items of
        /// one run.
        /// </summary>
        private static readonly object LockObj = new object();
    }
}
