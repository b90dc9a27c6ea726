/*
 * Prepares each source item at the start of conversion. Files the base class's
 * ShouldProcessThisFile rejects are returned unchanged. Every other file has its parse outcome
 * recorded in the shared input summary, and Scala sources that parsed with errors but still have a
 * tree get a formatted error message logged. The Scala file-name extension handler is handed to
 * the base through GetFileNameExtensionHandler.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.SparkSnow.Common;
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ConversionBeginTask : ConversionBeginTaskBase
    {
        /// <summary>
        /// One handler instance is reused for every item.
        /// </summary>
        private readonly SclFileNameExtensions fileNameExtensionHandler = new();

        [TaskParam(Required = true)]
        private readonly Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode.DbxExportedAliasNamingUtils dbxExportedAliasNaming;

        public ConversionBeginTask(System.IO.Abstractions.IFileSystem fileSystem) : base(fileSystem)
        {
        }

        public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
        {
            var fileName = item.Name;
            // The file id is looked up before the skip check but is used only in the logged error
            // message.
            var fileId = fileIdStorage.Get(fileName);

            if (!ShouldProcessThisFile(fileName))
            {
                return builder;
            }

            var parseResult = HasParsingErrors(item) ? ParseResult.Error : ParseResult.Success;
            // The parse result is recorded for every processed file, before the Scala-only logging
            // below, under the name the inventory lists it by (a Databricks notebook's source, not its working copy).
            InputSumarySingleton.GetInstance().inputSummary.UpdateFileParseResult(dbxExportedAliasNaming.GetSource(fileName), parseResult);

            // A source with errors but no root gets only the summary entry, since the formatted
            // message needs the tree to pretty-print it.
            if (item.Root != null && parseResult.Equals(ParseResult.Error))
            {
                if (item is SclSource sclSource)
                {
                    var formattedErrMsg =
                        ParsingErrorsUtils.GetParsingErrorMessage(
                            PrettyPrintUtils.SclPrettyPrint(sclSource), fileId, sclSource);
                    // The log line is the file name, a fixed separator string, then the message,
                    // in that order.
                    Logger?.LogError("{FileName}{Separator}{Message}", item.Name,
                        "₡",
                        formattedErrMsg);
                }
            }

            return builder;
        }

        protected override FilenameExtensionsBase GetFileNameExtensionHandler()
        {
            return fileNameExtensionHandler;
        }
    }
}
