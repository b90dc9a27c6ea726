/*
 * Writes TRow records as CSV to the stream the base opened for writing. Construction wraps that
 * stream in a StreamWriter and a CsvHelper CsvWriter, writes the TRow header row and flushes it.
 * WriteRow and WriteRows write under a lock and log failures instead of throwing. Flush pushes
 * buffered data down through the CSV writer, the text writer and the file stream, in that order.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;

public class CsvManagerWriter<TRow> : CsvManager<TRow>, ICsvManagerWriter<TRow> where TRow : class
{
    /// <summary>
    /// Static in a generic class, so one lock is shared by every writer with the same TRow, for
    /// example all DataFramesInventoryRow writers, but not across different row types.
    /// </summary>
    private static readonly object LockObj = new();
    private TextWriter writer;
    private CsvWriter csvWriter;

    public CsvManagerWriter(string filePath, ILogger logger = null, Encoding encoding = null,
        CultureInfo cultureInfo = null, IFileSystem fileSystem = null) : base(
        FileAccess.Write, filePath, logger, encoding, cultureInfo, fileSystem)
    {
        try
        {
            // The base constructor already opened the file with OpenOrCreate, so existence is
            // settled and the length decides: zero for a new or empty file, positive when earlier
            // content is there.
            var hasHeader = this.fileSystem.File.Exists(filePath) && this.fileSystem.FileInfo.New(filePath).Length > 0;
            writer = new StreamWriter(fileStream, Encoding);
            var config = new CsvConfiguration(Culture)
            {
                HasHeaderRecord = !hasHeader,
                Encoding = Encoding
            };
            csvWriter = new CsvWriter(writer, config);
            csvWriter.WriteHeader<TRow>();
            csvWriter.NextRecord();
            csvWriter.Flush();
        }
        catch (Exception e)
        {
            var logError = e.Message;
            this.logger?.LogError(logError);

            throw;
        }
    }

    public void WriteRow(TRow row)
    {
        var listRows = new List<TRow>() { row };
        WriteRows(listRows);
    }

    public void WriteRows(IEnumerable<TRow> rows)
    {
        try
        {
            lock (LockObj)
            {
                csvWriter.WriteRecords(rows);
            }
        }
        catch (Exception e)
        {
            var logError = e.Message;
            logger?.LogError(logError);
        }
    }

    public void Flush()
    {
        try
        {
            lock (LockObj)
            {
                csvWriter.Flush();
                writer.Flush();
                fileStream.Flush();
            }
        }
        catch (Exception e)
        {
            var logError = e.Message;
            logger?.LogError(logError);
        }
    }

    /// <summary>
    /// Hides the base Dispose: the CSV writer and text writer close first, then the base closes the
    /// stream.
    /// </summary>
    new public void Dispose()
    {
        csvWriter?.Dispose();
        writer?.Close();

        csvWriter = null;
        writer = null;

        base.Dispose();
    }
}
