/*
 * Reads CSV rows into TRow objects from the stream the base opened for reading. The constructor
 * wraps that stream in a StreamReader and a CsvHelper CsvReader, using the base's Encoding and
 * Culture, and logs and rethrows any setup error. Dispose releases the CSV reader first, then the
 * text reader, and finally lets the base close the stream.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;

public class CsvManagerReader<TRow> : CsvManager<TRow>, ICsvManagerReader<TRow> where TRow : class, new()
{
    private TextReader reader;
    private CsvReader csvReader;

    public CsvManagerReader(string filePath, ILogger logger = null, Encoding encoding = null,
        CultureInfo cultureInfo = null, IFileSystem fileSystem = null) : base(
        FileAccess.Read, filePath, logger, encoding, cultureInfo, fileSystem)
    {
        try
        {
            reader = new StreamReader(fileStream, Encoding);
            var config = new CsvConfiguration(Culture)
            {
                Encoding = Encoding,
            };
            csvReader = new CsvReader(reader, config);
        }
        catch (Exception e)
        {
            var logError = e.Message;
            this.logger?.LogError(logError);

            throw;
        }
    }

    public IEnumerable<TRow> ReadRows()
    {
        try
        {
            // GetRecords is lazy: rows are parsed while the caller enumerates, so most read errors
            // surface then rather than in this catch, and enumeration has to finish before Dispose
            // closes the stream.
            return csvReader.GetRecords<TRow>();
        }
        catch (Exception e)
        {
            var logError = e.Message;
            logger?.LogError(logError);
        }

        return Enumerable.Empty<TRow>();
    }

    new public void Dispose()
    {
        csvReader?.Dispose();
        reader?.Close();

        csvReader = null;
        reader = null;

        base.Dispose();
    }
}
