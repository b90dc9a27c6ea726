/*
 * Writes each parsed item back out as text under the output folder. ProcessItem hands the item and
 * its builder to PrettyPrintSource, which renders it with PrettyPrint and writes the file at the
 * path GetFilePath derives from the input and output folders. PrettyPrint chooses the printer from
 * the file extension and, through PrintSource, from the AST type. The text goes into a writer
 * built by CreateTextWriter from the optional outputEncryptionKey.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.CodeModeling.Spark.Script.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.Databricks.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Jupyter.Parser;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Common;
using static Snowflake.SnowConvert.SparkCommon.Tasks.PrettyPrintTaskHelper;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class PrettyPrintTask : ItemsTaskBase
    {
        [TaskParam(Required = true)] private readonly string inputPath;

        [TaskParam(Required = true)] private readonly string outputPath;

        /// <summary>
        /// Optional; when it is not supplied, its default value flows through unchanged to
        /// CreateTextWriter.
        /// </summary>
        [TaskParam(Required = false)] private readonly string outputEncryptionKey;

        public PrettyPrintTask() : base("Printing files", true)
        {
        }

        public static void PrettyPrintSource(ILogger logger, IAstSource source, IDecorable decorable,
            string sourceName, string inputPath, string outputPath, string outputEncryptionKey)
        {
            try
            {
                // withSpaces is left at its default, so files written by this task use spaced
                // rather than tabbed options.
                var sourceAsBuilder = PrettyPrint(source, decorable, outputEncryptionKey: outputEncryptionKey);
                FilesHelper.CreateFile(GetFilePath(sourceName, inputPath, outputPath),
                    sourceAsBuilder
                );
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so a failed file does not abort the run.
                if (logger != null)
                {
                    logger.LogError("Error {sourceName} {FileName} {Message} {Source} {StackTrace}", sourceName,
                        Path.GetFileName(sourceName), exception.Message,
                        exception.Source, exception.StackTrace);
                }
            }
        }

        public override void ProcessItem(IAstSource item)
        {
            var fileNameAfterInput = Path.GetFileName(item.Name);
            // The builder is null when the item is not an AstSource; it is used only by the
            // JSON-based printers.
            var itemBuilder = (item as AstSource)?.ToBuilder();
            Logger?.LogInformation("Writing file {0}", fileNameAfterInput);

            PrettyPrintSource(Logger, item, itemBuilder, item.Name, inputPath, outputPath, outputEncryptionKey);
            // Logged even when PrettyPrintSource caught an error, because that method does not
            // rethrow.
            Logger?.LogInformation("Wrote file {0}", fileNameAfterInput);
        }

        internal static string PrettyPrint(IAstSource ast, IDecorable decorable, bool withSpaces = true,
            bool forcePrettying = false, string outputEncryptionKey = "")
        {
            string source = null;
            using (var writer = CreateTextWriter(outputEncryptionKey))
            {
                var printOptions = (withSpaces)
                    ? PrettyPrinterOptions.Spaced(forcePrettying: forcePrettying)
                    : PrettyPrinterOptions.Tabbed(forcePrettying: forcePrettying);

                var fileName = Path.GetExtension(ast.Name);
                // An extension that is not fully supported writes nothing, so the result is just
                // whatever the writer already holds.
                if (new SclFileNameExtensions().IsFullSupportedExtension(fileName))
                {
                    // Both Databricks files that qualify for Jupyter printing and .ipynb notebooks
                    // are rendered from their JSON root by JupyterSource.
                    if (ShouldPrintDbxToJupyter(fileName, ast.Name))
                    {
                        writer.Write(JupyterSource.CustomPrettyPrint(ast.Root as JsonDocument, decorable));
                    }
                    else if (fileName == ".ipynb")
                    {
                        writer.Write(JupyterSource.CustomPrettyPrint(ast.Root as JsonDocument, decorable));
                    }
                    else
                    {
                        PrintSource(ast, decorable, writer, printOptions);
                    }
                }

                // The text is captured inside the using block, before the writer is disposed.
                source = writer.ToString();
            }

            return source;
        }

        private static void PrintSource(IAstSource astSource, IDecorable decorable, TextWriter writer,
            PrettyPrinterOptions options)
        {
            // Scala sources and Databricks script sources use their printers; anything else is
            // treated as a JSON document and printed by DbxSource.
            if (astSource is SclSource)
            {
                SclPrettyPrinter.Instance.Print(astSource, writer, options);
            }
            else if (astSource is SparksSource)
            {
                DbxPrettyPrinter.Instance.Print(astSource, writer, options);
            }
            else
            {
                writer.Write(DbxSource.CustomPrettyPrint(astSource.Root as JsonDocument, decorable));
            }
        }
    }
}
