/*
 * Lists which formats can be read and which can be written. Orc appears only in the reader set and
 * Xml only in the writer set, while Csv, Json and Parquet appear in both. A format missing from a
 * set is reported as unsupported.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

public static class SupportedFormat
{
    private static readonly System.Collections.Immutable.ImmutableHashSet<ReaderWriterFormat> SupportedReader = System.Collections.Immutable.ImmutableHashSet.Create(
        ReaderWriterFormat.Csv, 
        ReaderWriterFormat.Orc, 
        ReaderWriterFormat.Parquet, 
        ReaderWriterFormat.Json
    );

    private static readonly System.Collections.Immutable.ImmutableHashSet<ReaderWriterFormat> SupportedWriter = System.Collections.Immutable.ImmutableHashSet.Create(
        ReaderWriterFormat.Csv,
        ReaderWriterFormat.Json,
        ReaderWriterFormat.Parquet,
        ReaderWriterFormat.Xml
    );

    public static bool IsReaderFormatSupported(ReaderWriterFormat readerKind) => SupportedReader.Contains(readerKind);

    public static bool IsWriterFormatSupported(ReaderWriterFormat writerKind) => SupportedWriter.Contains(writerKind);
}
