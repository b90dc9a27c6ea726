/*
 * Supplies mapping tables read from CSV files under a base directory. CanHandle reports whether
 * the resolved file exists, and GetData logs the path and returns the file's rows lazily.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.CsvUtils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class FileSystemProvider(string baseDirectory, ILogger? logger = null) : IConversionStatusDataProvider
{
    private readonly string baseDirectory = baseDirectory;
    private readonly ILogger? logger = logger;

    public bool CanHandle(string fileName) => File.Exists(this.GetFilePath(fileName));

    public IEnumerable<string[]> GetData(string fileName, Assembly? assembly = null)
    {
        var filePath = this.GetFilePath(fileName);
        this.logger?.LogInformation("Loading {FileName} from {FilePath}", fileName, filePath);
        return ReadCsv(filePath);
    }

    /// <summary>
    /// Because this is an iterator, the file is opened only when enumeration starts and the reader
    /// is disposed when it ends; each new enumeration reopens the file.
    /// </summary>
    private static IEnumerable<string[]> ReadCsv(string filePath)
    {
        using var reader = new CsvReader(filePath);
        foreach (var line in reader.ReadToEnd())
        {
            yield return line;
        }
    }

    /// <summary>
    /// A null base directory yields fileName alone, which then resolves against the current
    /// directory.
    /// </summary>
    private string GetFilePath(string fileName) => Path.Combine(this.baseDirectory ?? string.Empty, fileName);
}
