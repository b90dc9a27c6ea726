/*
 * Base for the CSV reader and writer: its constructor opens the single file stream on FilePath
 * that both subclasses wrap in their text and CSV objects, using the access mode the subclass
 * passes. A missing file first gets its parent directory created; the file is then opened with
 * OpenOrCreate, so it exists afterwards, and with FileShare.ReadWrite, so other handles may open
 * it meanwhile. Encoding defaults to UTF-8 and culture to the invariant culture. Opening errors
 * are logged and rethrown.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;

public abstract class CsvManager<TRow> : Contracts.CsvManager.ICsvManager<TRow>, IDisposable where TRow : class
{
    protected readonly FileAccess fileAccess;
    protected readonly ILogger logger;
    protected readonly IFileSystem fileSystem;
    protected FileSystemStream fileStream;

    public string FilePath { get; init; }

    public Encoding Encoding { get; init; }

    public CultureInfo Culture { get; init; }

    protected CsvManager(FileAccess fileAccess, string filePath, ILogger logger = null, Encoding encoding = null,
        CultureInfo cultureInfo = null, IFileSystem fileSystem = null)
    {
        this.fileAccess = fileAccess;
        FilePath = filePath;
        this.fileSystem = fileSystem ?? new FileSystem();
        this.logger = logger;

        Encoding = encoding ?? Encoding.UTF8;
        Culture = cultureInfo ?? CultureInfo.InvariantCulture;

        try
        {
            if (!this.fileSystem.File.Exists(filePath))
            {
                var directoryName = this.fileSystem.Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directoryName))
                {
                    this.fileSystem.Directory.CreateDirectory(directoryName);
                }
            }
            
            fileStream = this.fileSystem.File.Open(filePath, FileMode.OpenOrCreate, this.fileAccess, FileShare.ReadWrite);
        }
        catch (Exception e)
        {
            var logError = e.Message;
            this.logger?.LogError(logError);
            throw;
        }
    }

    public void Dispose()
    {
        fileStream?.Close();
        // Nulling the field makes a second Dispose skip the close.
        fileStream = null;
    }
}
