/*
 * Detects Spark reader and writer chains in Scala simple expressions and fills the shared
 * ctx.ReaderWriterFormatInfo with access mode, format, format type, literal flag, element name,
 * options and format support. Collect first resolves the head expression. If the head is neither
 * SparkSession.read() nor DataFrame.write(), it resolves the tail calls against the node instead.
 * Once a read or write is found, SetReaderWriterContextsValue walks the tail calls from last to
 * first, and each recognized call overwrites the shared format fields. Format support is checked
 * after that walk, using the format it left behind.
 */
#nullable disable
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclSimpleExprCollector : SclCollectorBase<SclSimpleExpr>
    {
        protected override void Collect(SclSimpleExpr node, IPySclCollectorContext ctx)
        {
            var symbol = ctx.SclSymbolResolver.GetSymbol(node.SingleExpr);

            // An unresolved head ends the work and leaves the format info untouched.
            if (symbol == null)
            {
                return;
            }

            var isRead = IsRead(symbol.FullName);
            var isWrite = IsWrite(symbol.FullName);

            // When the head is something else, such as a variable, the tail calls are resolved
            // with the node as parent and checked for the read or write entry point.
            if (!isRead && !isWrite)
            {
                var tailExprSymbols = node.TailExpr.Select(f =>
                    ctx.SclSymbolResolver.GetSymbolWithParent(f, node));

                // Only a resolved name equal to the read or write call counts.
                isRead = tailExprSymbols.Any(f => f?.FullName != null && IsRead(f.FullName));
                isWrite = tailExprSymbols.Any(f => f?.FullName != null && IsWrite(f.FullName));
            }

            // If both flags are true, the access mode is Read, because the ternary tests isRead
            // first.
            if (isRead | isWrite)
            {
                ctx.ReaderWriterFormatInfo.AccessMode = isRead ? AccessMode.Read : AccessMode.Write;
                SetReaderWriterContextsValue(node, ctx);
                ctx.ReaderWriterFormatInfo.IsFormatSupported = isRead
                    ? SupportedFormat.IsReaderFormatSupported(ctx.ReaderWriterFormatInfo.Format)
                    : SupportedFormat.IsWriterFormatSupported(ctx.ReaderWriterFormatInfo.Format);

            }
        }

        /// <summary>
        /// Maps the call name to a kind. Any name other than format, load or save, for example csv
        /// or jdbc, becomes Option.
        /// </summary>
        private static ReaderWriterFormatType GetFormatType(string value)
        {
            return value switch
            {
                "format" => ReaderWriterFormatType.Format,
                "load" => ReaderWriterFormatType.Load,
                "save" => ReaderWriterFormatType.Save,
                _ => ReaderWriterFormatType.Option
            };
        }

        private static bool IsRead(string symbolFullName)
        {
            return "org.apache.spark.sql.SparkSession.read()".Equals(symbolFullName);
        }

        private static bool IsWrite(string symbolFullName)
        {
            return "org.apache.spark.sql.DataFrame.write()".Equals(symbolFullName);
        }

        private static void SetReaderWriterContextsValue(SclSimpleExprBase node, IPySclCollectorContext ctx)
        {
            // Reversing means the last call in the source chain is handled first, so the earliest
            // matching call writes the format fields last.
            var tailCalls = node.TailExpr.OfType<SclTailCallFunction>().Reverse();
            var options = new Dictionary<string, string>();
            // A call named here that is not option, format, load or save uses its own name as the
            // format and its first argument as the element name. For example, csv("/d/a.csv")
            // gives format csv and element /d/a.csv.
            var readerWriterFunctionNames = new HashSet<string>
                { "avro", "csv", "format", "jdbc", "json", "load", "orc", "parquet", "save", "text", "textFile", "xml" };

            foreach (var tailCall in tailCalls)
            {
                var value = GetArgExprValue(tailCall, out var isLiteral);
                var functionName = tailCall.Id.GetName();

                switch (functionName)
                {
                    case "option":
                        var optionPair = GetOption(tailCall);
                        // An option call without exactly two literal arguments, or with a null
                        // key, comes back as default, and its null Key skips it.
                        if (optionPair.Key == null)
                        {
                            break;
                        }

                        // Calls are walked from last to first, so the first value seen for a key
                        // is the one set latest in the chain and is kept.
                        if (!options.ContainsKey(optionPair.Key))
                        {
                            options.Add(optionPair.Key, optionPair.Value);
                        }
                        break;

                    case "format":
                        // Only the format and format type come from format(...); the literal flag
                        // and element name already in the context are kept. For example,
                        // read.format("csv").load("/p") handles load first (element "/p"), then
                        // format sets the format to csv and keeps "/p".
                        SetContextValues(ctx, value, functionName, ctx.ReaderWriterFormatInfo.IsLiteral, ctx.ReaderWriterFormatInfo.ElementName);
                        break;

                    case "load":
                    case "save":
                        // load and save use their path argument both as the text to parse into a
                        // format and as the element name.
                        SetContextValues(ctx, value, functionName, isLiteral, value);
                        break;

                    default:
                        if (readerWriterFunctionNames.Contains(functionName))
                        {
                            SetContextValues(ctx, functionName, functionName, isLiteral, value);
                        }

                        break;
                }
            }

            // Options are stored as a JSON object, or as null when no option call yielded a key.
            ctx.ReaderWriterFormatInfo.OptionSettings = options.Any()
                ? Newtonsoft.Json.JsonConvert.SerializeObject(options)
                : null;
        }

        /// <summary>
        /// Returns the first argument's literal text with isLiteral set to true. Otherwise it
        /// returns the printed argument expression, or an empty string when there is no first
        /// argument, with isLiteral set to false.
        /// </summary>
        private static string GetArgExprValue(SclTailCallFunction tailCall, out bool isLiteral)
        {
            var strArg = SclArgsResolver.GetArgLiteral(tailCall, 0);

            if (strArg != null)
            {
                isLiteral = true;
                return strArg;
            }
            
            isLiteral = false;
            var argInfo = SclArgsResolver.GetArgInfo(tailCall, 0);

            return argInfo == null ? string.Empty : SclReplacerUtils.ToString(argInfo.Expr);
        }

        private static void SetContextValues(IPySclCollectorContext ctx, string format, string formatType, bool isLiteral, string elementName)
        {
            ctx.ReaderWriterFormatInfo.Format = ReaderWriterFormatUtils.Parse(format);
            ctx.ReaderWriterFormatInfo.FormatType = GetFormatType(formatType);
            ctx.ReaderWriterFormatInfo.IsLiteral = isLiteral;
            // For an APIHttp format, the element name is reduced to scheme, authority and path,
            // which drops any query or fragment.
            ctx.ReaderWriterFormatInfo.ElementName =
                ReaderWriterFormat.APIHttp.Equals(ctx.ReaderWriterFormatInfo.Format) ?
                    RemoveUrlParams(elementName) : elementName;
        }

        private static string RemoveUrlParams(string url)
        {
            try
            {
                // A null or relative value throws in the Uri constructor and is turned into an
                // empty string.
                var uri = new Uri(url);
                return uri.GetLeftPart(UriPartial.Path);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static KeyValuePair<string, string> GetOption(SclTailCallFunction optionFunction)
        {
            var args = SclArgsResolver.GetArgsLiteral(optionFunction);

            return args.Length != 2 || args[0] == null
                ? default
                : ReaderWriterOptionsUtils.CleanOptionValue(new KeyValuePair<string, string>(args[0], args[1]));
        }
    }
}
