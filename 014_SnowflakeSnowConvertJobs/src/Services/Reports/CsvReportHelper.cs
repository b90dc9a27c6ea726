namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using System.Globalization;
using System.IO.Abstractions;
using CsvHelper;
using CsvHelper.Configuration;

/// <summary>
/// Helpers to write typed rows as CSV streams. The row type must be decorated with
/// CsvHelper attributes (e.g. <c>Name</c>) so CsvHelper emits the right
/// header columns.
/// </summary>
public static class CsvReportHelper
{
    /// <summary>
    /// Shared by callers that build report file names, so the extension stays the same across all
    /// CSV reports.
    /// </summary>
    public const string CsvFileExtension = ".csv";
    /// <summary>
    /// Appended to the target path; a leftover file with this suffix means a run did not finish.
    /// </summary>
    private const string PartialFileSuffix = ".partial";

    /// <summary>
    /// Writes the rows to a CSV file at <paramref name="filePath"/>, overwriting it.
    /// Returns the number of records written. The header row is always emitted even when the
    /// enumerable is empty (so downstream tooling can rely on the column structure).
    /// </summary>
    public static int WriteCsvFile<TRow>(IFileSystem fileSystem, string filePath, IEnumerable<TRow> rows)
    {
        // FileMode.Create truncates an existing file, so a failure while writing leaves a partly
        // overwritten CSV rather than the old one.
        using var stream = fileSystem.FileStream.New(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
        return WriteCsvFile(stream, rows);
    }

    /// <summary>
    /// The stream is disposed when the writer is, so the caller must not use it afterwards.
    /// </summary>
    public static int WriteCsvFile<TRow>(Stream stream, IEnumerable<TRow> rows)
    {
        using var writer = new StreamWriter(stream);
        return WriteCsv(writer, rows);
    }

    /// <summary>
    /// Writes the rows to a CSV file under <paramref name="directory"/>, deferring any file creation
    /// until the first row is observed so a zero-row run leaves no file behind. When rows exist,
    /// the file is written to a <c>.partial</c> sibling and only promoted to <paramref name="filePath"/>
    /// once the stream is fully drained — on failure or cancellation the partial is deleted, never
    /// clobbering a previous run's complete CSV.
    /// </summary>
    /// <returns>The number of records written (0 when no file was produced).</returns>
    public static async Task<int> StreamCsvFileIfAnyAsync<TRow>(
        IFileSystem fileSystem,
        string directory,
        string filePath,
        IAsyncEnumerable<TRow> rows,
        CancellationToken cancellationToken = default)
    {
        // Pulling the first row before any file work is what lets an empty sequence return without
        // creating the directory or a file.
        await using var enumerator = rows.GetAsyncEnumerator(cancellationToken);
        if (!await enumerator.MoveNextAsync())
        {
            // Zero here means no file was touched, not an empty CSV.
            return 0;
        }

        // The directory is created only once a row is known to exist.
        fileSystem.Directory.CreateDirectory(directory);
        var partialFilePath = filePath + PartialFileSuffix;
        var recordsWritten = 0;
        try
        {
            // FileShare.None keeps other readers off the partial file until it is complete and
            // moved.
            await using (var stream = fileSystem.FileStream.New(partialFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            await using (var writer = new StreamWriter(stream))
            await using (var csv = new CsvWriter(writer, new CsvConfiguration(CultureInfo.InvariantCulture)))
            {
                // The header comes from the attributes on TRow, not from the first row's values.
                csv.WriteHeader<TRow>();
                await csv.NextRecordAsync();
                do
                {
                    // The first row was already fetched by the check above, hence a do-while
                    // instead of a foreach.
                    csv.WriteRecord(enumerator.Current);
                    await csv.NextRecordAsync();
                    recordsWritten++;
                } while (await enumerator.MoveNextAsync());
            }

            // Replaces any existing target with the complete new file; never runs on cancellation.
            fileSystem.File.Move(partialFilePath, filePath, overwrite: true);
        }
        catch
        {
            // Any exception, cancellation included, lands here; the partial is removed so only
            // complete files ever reach the target path.
            if (fileSystem.File.Exists(partialFilePath))
            {
                fileSystem.File.Delete(partialFilePath);
            }

            // The original exception is rethrown after cleanup, so callers still see the failure.
            throw;
        }

        return recordsWritten;
    }

    private static int WriteCsv<TRow>(TextWriter writer, IEnumerable<TRow> rows)
    {
        // Invariant culture keeps numbers and dates the same whatever the machine locale.
        using var csv = new CsvWriter(writer, new CsvConfiguration(CultureInfo.InvariantCulture));
        csv.WriteHeader<TRow>();
        // The header is written before the loop, so an empty sequence still yields a one-line
        // file.
        csv.NextRecord();
        var recordsWritten = 0;
        foreach (var row in rows)
        {
            csv.WriteRecord(row);
            csv.NextRecord();
            recordsWritten++;
        }
        return recordsWritten;
    }
}
