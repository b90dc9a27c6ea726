/*
 * Detects Spark reader and writer chains in Scala and fills the context's ReaderWriterFormatInfo
 * with access mode, format, format kind, element name, literal flag, serialized options and
 * support status. Collect first decides whether the expression is a read or a write chain.
 * SetReaderWriterContextsValue then walks the chain's tail calls from last to first, and
 * SetContextValues overwrites the format fields at each format-bearing call, so the call nearest
 * the head of the chain wins. Support is judged last, from the final format.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics;
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using static Snowflake.SnowConvert.SparkCommon.Assessment.Utils.SparkFullNameUtils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Functions
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclSimpleExprCollector : SclCollectorBase<SclSimpleExpr>
    {
        /// <summary>
        /// Resolved head or tail symbol full names, arguments included, must equal these exactly.
        /// </summary>
        private const string ReadFullName = "org.apache.spark.sql.SparkSession.read()";
        private const string WriteFullName = "org.apache.spark.sql.DataFrame.write()";

        /// <summary>
        /// Shorthand calls such as csv or json map to None, since only format, load and save have
        /// their own kind.
        /// </summary>
        private static ReaderWriterFormatType GetFormatType(string value) =>
            value switch
            {
                "format" => ReaderWriterFormatType.Format,
                "load" => ReaderWriterFormatType.Load,
                "save" => ReaderWriterFormatType.Save,
                _ => ReaderWriterFormatType.None
            };

        private static bool IsRead(string symbolFullName) =>
            ReadFullName.Equals(symbolFullName);

        private static bool IsWrite(string symbolFullName) =>
            WriteFullName.Equals(symbolFullName);

        private static void SetReaderWriterContextsValue(SclSimpleExprBase node, IPySclCollectorContext ctx)
        {
            // Reversed so the chain is read back from its last call. For example,
            // read.format("csv").load(p) handles load first and then format, which leaves Format
            // parsed from "csv".
            var tailCalls = node.TailExpr.OfType<SclTailCallFunction>().Reverse();
            var optionSettings = new Dictionary<string, string>();
            var formatTypes = new HashSet<string>()
            {
                "avro",
                "csv",
                "format",
                "jdbc",
                "json",
                "load",
                "orc",
                "parquet",
                "save",
                "text",
                "textFile",
                "xml"
            };

            foreach (var tailCall in tailCalls)
            {
                var value = GetArgExprValue(tailCall, out var isLiteral);
                var callName = tailCall.Id.GetName();
                switch (callName)
                {
                    // Options whose key is not a literal are skipped. For a repeated key the first
                    // value seen, the one set latest in the chain, is kept.
                    case "option":
                        var option = GetOption(tailCall);
                        if (option.Key == null)
                        {
                            break;
                        }

                        optionSettings.TryAdd(option.Key, option.Value);
                        break;
                    case "format":
                        // format changes only the format and its kind, and keeps the literal flag
                        // and element name already set by a later load or save in the chain.
                        SetContextValues(ctx, value, callName, ctx.ReaderWriterFormatInfo.IsLiteral, ctx.ReaderWriterFormatInfo.ElementName);
                        break;
                    case "load":
                    case "save":
                        // For load and save, the path argument serves both as the format text to
                        // parse and as the element name.
                        SetContextValues(ctx, value, callName, isLiteral, value);
                        break;
                    default:
                        if (formatTypes.Contains(callName))
                        {
                            // Shorthand calls such as csv(p) use their own name as the format and
                            // their argument as the element.
                            SetContextValues(ctx, callName, callName, isLiteral, value);
                        }

                        break;
                }
            }

            // Options are stored as one JSON object, or null when the chain sets none.
            ctx.ReaderWriterFormatInfo.OptionSettings = optionSettings.Any() ? JsonConvert.SerializeObject(optionSettings): null;
        }

        /// <summary>
        /// Returns the first argument's literal text when it has one, otherwise the argument
        /// rendered as source text, or an empty string when there is no first argument.
        /// </summary>
        private static string GetArgExprValue(SclTailCallFunction tailCall, out bool isLiteral)
        {
            var literal = SclArgsResolver.GetArgLiteral(tailCall, 0);
            if (literal != null)
            {
                isLiteral = true;
                return literal;
            }

            isLiteral = false;
            var arg = SclArgsResolver.GetArgInfo(tailCall, 0);
            return arg != null ? SclReplacerUtils.ToString(arg.Expr) : string.Empty;
        }

        private static void SetContextValues(IPySclCollectorContext ctx, string format, string formatType, bool isLiteral, string elementName)
        {
            ctx.ReaderWriterFormatInfo.Format = ReaderWriterFormatUtils.Parse(format);
            ctx.ReaderWriterFormatInfo.FormatType = GetFormatType(formatType);
            ctx.ReaderWriterFormatInfo.IsLiteral = isLiteral;
            // For JDBC, the element name is cut down to its URL without query or fragment.
            ctx.ReaderWriterFormatInfo.ElementName = ReaderWriterFormat.JDBC.Equals(ctx.ReaderWriterFormatInfo.Format)
                ? RemoveUrlParams(elementName)
                : elementName;
        }

        private static string RemoveUrlParams(string url)
        {
            try
            {
                return new System.Uri(url).GetLeftPart(System.UriPartial.Path);

            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
        private static KeyValuePair<string, string> GetOption(SclTailCallFunction optionFunction)
        {
            var values = SclArgsResolver.GetArgsLiteral(optionFunction);
            // Anything other than exactly two literal arguments with a non-null key returns a
            // default pair whose key is null, which the option case then skips.
            if (values.Length != 2 || values[0] == null)
            {
                return default;
            }

            var option = new KeyValuePair<string, string>(values[0], values[1]);
            return ReaderWriterOptionsUtils.CleanOptionValue(option);
        }

        protected override void Collect(SclSimpleExpr node, PySclCollectorContext ctx)
        {
            var type = ctx.SclSymbolResolver.GetSymbol(node.SingleExpr);
            // Without a resolved head symbol the node is left untouched, tail calls included.
            if (type == null) return;

            var isRead = IsRead(type.FullName);
            var isWrite = IsWrite(type.FullName);
            if ((!isRead && !isWrite))
            {
                // When the head is not itself a read or write, each tail element is resolved
                // against the whole expression, so a chain such as spark.read.csv(p) is found
                // through its read call.
                var symbols = node.TailExpr.Select(f => ctx.SclSymbolResolver.GetSymbolWithParent(f, node));
                isRead = symbols.Any((f) => f?.FullName != null && IsRead(f.FullName));
                isWrite = symbols.Any((f) => f?.FullName != null && IsWrite(f.FullName));
            }

            if (isRead || isWrite)
            {
                // Read takes precedence when both read and write calls appear.
                ctx.ReaderWriterFormatInfo.AccessMode = isRead ? AccessMode.Read : AccessMode.Write;
                SetReaderWriterContextsValue(node, ctx);
                ctx.ReaderWriterFormatInfo.IsFormatSupported = isRead
                    ? SupportedFormat.IsReaderFormatSupported(ctx.ReaderWriterFormatInfo.Format)
                    : SupportedFormat.IsWriterFormatSupported(ctx.ReaderWriterFormatInfo.Format);
            }
        }
    }
}
