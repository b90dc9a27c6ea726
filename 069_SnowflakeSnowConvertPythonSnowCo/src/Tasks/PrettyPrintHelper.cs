/*
 * Turns a decorated AST source back into text and can also save it as a file. Both public entry
 * points call PrettyPrint, which picks a printer from the extension of the AST's name: notebook
 * JSON printers for .ipynb, .python and Databricks origins routed to Jupyter, SQL and Scala
 * printers that switch to the JSON-node printer when the root is a JSON document, and the Python
 * printer for other fully supported extensions. Output goes through a writer built from the
 * encryption key, and its text is returned.
 */
using System;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static class PrettyPrintHelper
{
    /// <summary>
    /// Prints the source, derives the target path from the source name and the input and output
    /// roots, then creates the file; any exception is logged with the source and file names instead
    /// of being rethrown, and with a null logger it is dropped silently.
    /// </summary>
    public static void PrettyPrintSource(
        ILogger logger,
        IAstSource source,
        IDecorated decorated,
        string sourceName,
        string inputPath,
        string outputPath,
        string outputEncryptionKey)
    {
        try
        {
            var prettyPrintedSource = PrettyPrint(source, decorated, outputEncryptionKey: outputEncryptionKey);
            var filePath = PrettyPrintTaskHelper.GetFilePath(sourceName, inputPath, outputPath);

            FilesHelper.CreateFile(filePath, prettyPrintedSource);
        }
        catch (Exception e)
        {
            logger?.LogError("Error {SourceName} {FileName} {Message} {Source} {StackTrace}",
                sourceName,
                Path.GetFileName(sourceName),
                e.Message,
                e.Source,
                e.StackTrace);
        }
    }

    /// <summary>
    /// Returns the same text the file-writing overload would save, using the default spaced layout.
    /// </summary>
    public static string PrettyPrintSource(IAstSource source, IDecorated decorated, string outputEncryptionKey)
    {
        return PrettyPrint(source, decorated, outputEncryptionKey: outputEncryptionKey);
    }

    private static string PrettyPrint(
        IAstSource ast,
        IDecorated decorated,
        bool withSpaces = true,
        bool forcePrettying = false,
        string outputEncryptionKey = "")
    {
        string prettyPrintedSource = null;
        using (var writer = PrettyPrintTaskHelper.CreateTextWriter(outputEncryptionKey))
        {
            // Both callers leave withSpaces at its default, so the spaced layout with four-column
            // indents is the one they get.
            var options = withSpaces
                ? PrettyPrinterOptions.Spaced(4, 4, null, forcePrettying, HSpacingFactory.Empty)
                : PrettyPrinterOptions.Tabbed(4, null, forcePrettying);

            var extension = Path.GetExtension(ast.Name);

            var fileExtensions = new PySclFileNameExtensions();
            // The decorated view takes precedence over the raw AST; one of them must be an
            // AstSourceBuilder, since the cast yields null otherwise and the next line then
            // throws.
            var builder = (decorated ?? (IDecorated)ast) as AstSourceBuilder;

            // Copying the source's indent string keeps the printed text indented the way the input
            // was.
            builder.IndentString = ast.IndentString;
            // For extensions that are not fully supported nothing is written, so the result is
            // whatever the empty writer yields.
            if (fileExtensions.IsFullSupportedExtension(extension))
            {
                // Checked before the switch so that qualifying Databricks files get Jupyter
                // notebook output whatever their extension.
                if (PrettyPrintTaskHelper.ShouldPrintDbxToJupyter(extension, builder.Origin.Name)) 
                {
                    writer.Write(JupyterSource.CustomPrettyPrint(builder?.Root as JsonDocument, decorated));
                }
                else
                {
                    switch (extension)
                    {
                        case ".ipynb":
                            writer.Write(JupyterSource.CustomPrettyPrint(builder?.Root as JsonDocument, decorated));
                            break;
                        case ".python":
                            writer.Write(DbxSource.CustomPrettyPrint(builder?.Root as JsonDocument, decorated));
                            break;
                        case ".sql":
                        case ".dbxsql":
                        case ".hql":
                            PrintSqlFile(builder, writer, options, decorated);
                            break;
                        case ".scala":
                            PrintScalaFile(builder, writer, options, decorated);
                            break;
                        default:
                            // Any remaining fully supported extension is printed as Python from
                            // the builder's regenerated source.
                            PyPrettyPrinter.Instance.Print(builder?.ToSource(), writer, options);
                            break;
                    }
                }
            }

            // Read inside the using block, after every write and before the writer is disposed.
            prettyPrintedSource = writer.ToString();
        }

        return prettyPrintedSource;
    }

    private static void PrintScalaFile(AstSourceBuilder source, TextWriter writer, PrettyPrinterOptions options,
        IDecorated decorable)
    {
        // A JSON root means the content is a notebook-style document, so it is printed node by
        // node instead of as Scala code.
        if (source.Root is JsonDocument jsonDocument)
        {
            writer.Write(DbxSource.PrintNode(jsonDocument, decorable));
        }
        else
        {
            SclPrettyPrinter.Instance.Print(source.ToSource(), writer, options);
        }
    }

    private static void PrintSqlFile(AstSourceBuilder source, TextWriter writer, PrettyPrinterOptions options,
        IDecorated decorable)
    {
        if (source.Root is JsonDocument jsonDocument)
        {
            writer.Write(DbxSource.PrintNode(jsonDocument, decorable));
        }
        else
        {
            // Non-JSON SQL uses its root's own printer with three-column indents rather than the
            // options passed in, plus a locator token from the origin.
            var pyPrinterOptions = PrettyPrinterOptions.Spaced(3, 3);
            source.Root.Services.PrettyPrinter.Print(source.Root, writer, pyPrinterOptions, decorable, source.Origin.GetLocatorToken());
        }
    }
}
