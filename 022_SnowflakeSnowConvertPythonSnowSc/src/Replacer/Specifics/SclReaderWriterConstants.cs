/*
 * Holds the Spark method names, reader format names and fully qualified reader and writer call
 * names that the reader/writer replacers match against. Short names are composed into qualified
 * names such as org.apache.spark.sql.DataFrameReader.csv. The writer sets cover both the generic
 * DataFrameWriter[T] and the DataFrameWriter[org.apache.spark.sql.Row] spelling of each call. The
 * individual sets are merged into ReaderWriterFunctionsFull, which needs the sets declared above
 * it to be initialized first.
 */
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics;

internal static class SclReaderWriterConstants
{
    public const string AppendConstant = "Append";
    public const string BucketByConstant = "bucketBy";
    public const string CsvConstant = "csv";
    public const string DataFrameWriterPackageConstant = "org.apache.spark.sql.DataFrameWriter";
    public const string DataFrameReaderPackageConstant = "org.apache.spark.sql.DataFrameReader";
    public const string DbTableConstant = "dbtable";
    public const string DotConstant = ".";
    public const string FormatConstant = "format";
    public const string InsertIntoConstant = "insertInto";
    public const string JdbcConstant = "jdbc";
    public const string JsonConstant = "json";
    public const string LoadConstant = "load";
    public const string ModeConstant = "mode";
    public const string OptionConstant = "option";
    public const string OptionsConstant = "options";
    public const string OrcConstant = "orc";
    public const string PartitionByConstant = "partitionBy";
    public const string ParquetConstant = "parquet";
    public const string ReadConstant = "read";
    public const string SaveConstant = "save";
    public const string SaveModeConstant = "SaveMode";
    public const string SaveAsTableConstant = "saveAsTable";
    public const string SortByConstant = "sortBy";
    public const string SqlConstant = "sql";
    public const string TableConstant = "Table";
    public const string TextConstant = "text";
    public const string TextFileConstant = "textFile";
    public const string QueryConstant = "query";

    /// <summary>
    /// Fully qualified names of the entry calls that start a read chain or a write chain; these
    /// carry a trailing () while the names in the sets below do not.
    /// </summary>
    public const string ReaderFullName = "org.apache.spark.sql.SparkSession.read()";
    public const string WriterFullName = "org.apache.spark.sql.DataFrame.write()";

    /// <summary>
    /// Interpolating into a const keeps these as compile-time constants, so GenericWriterConstant
    /// becomes org.apache.spark.sql.DataFrameWriter[T].
    /// </summary>
    private const string GenericWriterConstant = $"{DataFrameWriterPackageConstant}[T]";
    private const string RowWriterConstant = $"{DataFrameWriterPackageConstant}[org.apache.spark.sql.Row]";

    /// <summary>
    /// Compared with OrdinalIgnoreCase, so a format written as CSV or Json still counts as
    /// supported; text, textFile and jdbc are not in this set even though they appear among the
    /// reader functions.
    /// </summary>
    public static readonly HashSet<string> ReaderSupportedFormatValues = new(StringComparer.OrdinalIgnoreCase)
    {
        CsvConstant, JsonConstant, ParquetConstant, OrcConstant
    };

    /// <summary>
    /// Uses the default string comparer, so lookups are case-sensitive and need the exact qualified
    /// name, for example org.apache.spark.sql.DataFrameReader.textFile.
    /// </summary>
    public static readonly ImmutableHashSet<string> ReaderFormatFunctions =
        ImmutableHashSet.Create(
            $"{DataFrameReaderPackageConstant}{DotConstant}{CsvConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{JsonConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{LoadConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{ParquetConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{OrcConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{TextConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{TextFileConstant}",
            $"{DataFrameReaderPackageConstant}{DotConstant}{JdbcConstant}");

    /// <summary>
    /// Every format is listed once for each writer spelling, so a call resolved as either the
    /// generic writer or the Row writer matches; xml is present only for the Row writer.
    /// </summary>
    private static readonly ImmutableHashSet<string> WriterFormatFunctions =
        ImmutableHashSet.Create(
            $"{GenericWriterConstant}.{CsvConstant}",
            $"{GenericWriterConstant}.{JsonConstant}",
            $"{GenericWriterConstant}.{ParquetConstant}",
            $"{GenericWriterConstant}.{OrcConstant}",
            $"{GenericWriterConstant}.{TextConstant}",
            $"{GenericWriterConstant}.{JdbcConstant}",
            $"{RowWriterConstant}.{CsvConstant}",
            $"{RowWriterConstant}.{JsonConstant}",
            $"{RowWriterConstant}.{ParquetConstant}",
            $"{RowWriterConstant}.{OrcConstant}",
            $"{RowWriterConstant}.{TextConstant}",
            $"{RowWriterConstant}.{JdbcConstant}",
            $"{RowWriterConstant}.xml");

    /// <summary>
    /// Generic load and save calls. DataFrameReader.load is also in ReaderFormatFunctions, and the
    /// union below keeps only one copy of it.
    /// </summary>
    private static readonly ImmutableHashSet<string> ReaderWriterFunctions =
        ImmutableHashSet.Create(
            $"{DataFrameReaderPackageConstant}{DotConstant}{LoadConstant}",
            $"{GenericWriterConstant}.{SaveConstant}",
            $"{RowWriterConstant}.{SaveConstant}");

    /// <summary>
    /// Static readonly fields initialize in textual order, so this field must stay below the three
    /// sets it unions; moved above them it would read null and the type initializer would throw.
    /// </summary>
    internal static readonly ImmutableHashSet<string> ReaderWriterFunctionsFull =
        ImmutableHashSet.CreateRange(
            WriterFormatFunctions
                .Union(ReaderFormatFunctions)
                .Union(ReaderWriterFunctions));
}
