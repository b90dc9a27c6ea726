/*
 * Inspects PySpark reader and writer call chains in the Python syntax tree. HaveRead and HaveWrite
 * tell whether a primary expression reaches a read or write accessor by resolving each dotted name
 * to its full symbol name. GetFormatInformation walks the chain's function calls and builds a
 * ReaderWriterFormatInfo. That record holds the data format, how the format was given (format,
 * load, save or a named method), whether the format is supported, and any option pairs serialized
 * as JSON. FillFormat uses the two format lookups to set the format and the support flag together.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

public static class ReaderWriterUtils
{
    private const string SparkSessionReadFullName =
        "pyspark.sql.session.SparkSession.read";

    private const string SqlContextReadFullName =
        "pyspark.sql.context.SqlContext.read";

    private const string WriteFullName =
        "pyspark.sql.dataframe.DataFrame.write";

    public const string LoadFullName =
        "pyspark.sql.readwriter.DataFrameReader.load";

    public const string CsvFullName =
        "pyspark.sql.readwriter.DataFrameReader.csv";

    public const string SaveFullName =
        "pyspark.sql.readwriter.DataFrameWriter.save";

    internal const string OptionReaderFullName =
        "pyspark.sql.readwriter.DataFrameReader.option";

    private const string OptionWriterFullName =
        "pyspark.sql.readwriter.DataFrameWriter.option";

    private const string OptionsWriterFullName =
        "pyspark.sql.readwriter.DataFrameWriter.options";

    private const string OptionsReaderFullName =
        "pyspark.sql.readwriter.DataFrameReader.options";

    public const string BaseLoadFullName =
        "pyspark.sql.readwriter.";

    /// <summary>
    /// Full symbol names that mark a chain as a read. HaveRead checks resolved symbols against this
    /// set.
    /// </summary>
    private static readonly ImmutableHashSet<string> ReadFullNames =
        ImmutableHashSet.Create(SparkSessionReadFullName, SqlContextReadFullName);

    private static readonly ImmutableHashSet<string> WriteFullNames =
        ImmutableHashSet.Create(WriteFullName);

    /// <summary>
    /// Maps a format string to a format that counts as supported. Matching is exact and
    /// case-sensitive, and several aliases share one value: both XML names map to XML, and oracle
    /// plus the SQL Server connector map to JDBC. A null or unlisted value gives Unknown.
    /// </summary>
    private static ReaderWriterFormat GetSupportedReaderWriterFormat(string value)
    {
        return value switch
        {
            "csv" => ReaderWriterFormat.CSV,
            "json" => ReaderWriterFormat.JSON,
            "parquet" => ReaderWriterFormat.PARQUET,
            "orc" => ReaderWriterFormat.ORC,
            "xml" => ReaderWriterFormat.XML,
            "com.databricks.spark.xml" => ReaderWriterFormat.XML,
            "oracle" => ReaderWriterFormat.JDBC,
            "com.microsoft.sqlserver.jdbc.spark" => ReaderWriterFormat.JDBC,
            _ => ReaderWriterFormat.Unknown
        };
    }

    /// <summary>
    /// Widens the supported lookup with text, avro and plain jdbc. These get a real format value,
    /// but the supported lookup still returns Unknown for them.
    /// </summary>
    private static ReaderWriterFormat GetAllReaderWriterFormat(string value)
    {
        var format = GetSupportedReaderWriterFormat(value);
        if (format == ReaderWriterFormat.Unknown)
        {
            format = value switch
            {
                "text" => ReaderWriterFormat.TEXT,
                "avro" => ReaderWriterFormat.AVRO,
                "jdbc" => ReaderWriterFormat.JDBC,
                _ => ReaderWriterFormat.Unknown
            };
        }
        return format;
    }

    /// <summary>
    /// Expression-bodied, so each access builds a new set holding the reader and writer variants.
    /// </summary>
    public static ImmutableHashSet<string> FullNameOption => ImmutableHashSet.Create(OptionWriterFullName, OptionReaderFullName);

    public static ImmutableHashSet<string> FullNameOptions => ImmutableHashSet.Create(OptionsWriterFullName, OptionsReaderFullName);

    /// <summary>
    /// True when any dotted name in the tail resolves, in the context of this node, to
    /// SparkSession.read or SqlContext.read. A name that resolves to no symbol never matches.
    /// </summary>
    public static bool HaveRead(
        IPySclContext ctx,
        PyPrimary node)
    {
        return node.Tail
            .OfType<PyTailDotName>()
            .Select(f => ctx.PySymbolResolver.GetSymbolWithParent(f, node))
            .Any(f => ReadFullNames.Contains(f?.FullName));
    }

    public static bool HaveWrite(
        IPySclContext ctx,
        PyPrimary node)
    {
        return node.Tail
            .OfType<PyTailDotName>()
            .Select(f => ctx.PySymbolResolver.GetSymbolWithParent(f, node))
            .Any(f => WriteFullNames.Contains(f?.FullName));
    }

    public static ReaderWriterFormatInfo GetFormatInformation(
        PyPrimary node)
    {
        var result = new ReaderWriterFormatInfo();
        // Reversed so the chain is handled from its last call back to its first, and earlier calls
        // in the source overwrite later ones. Example: spark.read.format("csv").load(p) handles
        // load first, then format("csv"), leaving Format CSV and FormatType Format.
        var funcCalls = node.Tail.OfType<PyTailFuncCall>().Select(t => t.FuncCall).Reverse();
        var options = new Dictionary<string, string>();
        foreach (var funcCall in funcCalls)
        {
            string? currentValue = null;
            var name = funcCall.GetName();
            switch (name)
            {
                case "format":
                    currentValue = PyArgsResolver.GetArgLiteralValue(funcCall, 0);
                    FillFormat(ref result, currentValue);
                    result.FormatType = ReaderWriterFormatType.Format;
                    break;
                case "load":
                case "save":
                    // Reads the format from the second positional argument or from the keyword
                    // format.
                    currentValue = PyArgsResolver.GetArgLiteralValue(funcCall, 1, "format");
                    FillFormat(ref result, currentValue);
                    result.FormatType = name == "load" ? ReaderWriterFormatType.Load : ReaderWriterFormatType.Save;
                    break;
                case "option":
                    var opt = GetOption(funcCall);
                    if (opt != null)
                        options.Add(opt.Value.Key, opt.Value.Value);
                    break;
                default:
                    // Any other call name, such as csv or parquet, is treated as the format
                    // itself, so a name that is not a format gives Unknown; it does not overwrite a format
                    // a later call named (mode(...) or withColumn(...) before parquet(...)).
                    if (result.Format != ReaderWriterFormat.Undefined && GetAllReaderWriterFormat(name) == ReaderWriterFormat.Unknown)
                        break;
                    FillFormat(ref result, name);
                    result.FormatType = ReaderWriterFormatType.Specific;
                    break;
            }
        }
        // Null when no option was collected, otherwise a JSON object of key and value strings.
        result.OptionSettings = options.Any() ? JsonConvert.SerializeObject(options) : null;
        return result;
    }
    /// <summary>
    /// Accepts only calls with exactly two resolved arguments and a literal key. A value that
    /// cannot be resolved may still pass through as null.
    /// </summary>
    private static KeyValuePair<string, string>? GetOption(PyFuncCall funcCall)
    {
        var args = PyArgsResolver.Resolve(funcCall);
        if (args == null || args.Length != 2) return null;
        var key = PyLiteralResolver.Resolve(args[0].Expr, true);
        var value = PyLiteralResolver.Resolve(args[1].Expr, true);
        if (key == null) return null;
        return ReaderWriterOptionsUtils.CleanOptionValue(new(key, value));
    }

    /// <summary>
    /// Example: "jdbc" sets Format to JDBC but leaves IsFormatSupported false, while "oracle" gives
    /// JDBC with IsFormatSupported true.
    /// </summary>
    private static void FillFormat(
        ref ReaderWriterFormatInfo result,
        string? value)
    {
        result.Format = GetAllReaderWriterFormat(value);
        var formatResult = GetSupportedReaderWriterFormat(value);
        result.IsFormatSupported = formatResult != ReaderWriterFormat.Unknown;
    }
}
