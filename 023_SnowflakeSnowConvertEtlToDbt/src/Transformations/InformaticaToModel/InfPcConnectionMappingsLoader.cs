/*
 * Loads an optional CSV file that maps connection names to a database and schema, once, when the
 * loader is constructed. A blank path gives Omitted. A missing file, a path or access failure, or
 * a file with no usable rows gives Invalid after a warning. Otherwise the result is Loaded with a
 * read-only, case-insensitive dictionary. Parse takes fields 0, 3 and 4 of each row through a
 * small quote-aware splitter, and the stored procedure configurator reads Result.Mappings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

#nullable enable

[Export(typeof(IInfPcConnectionMappingsLoader))]
public sealed class InfPcConnectionMappingsLoader : IInfPcConnectionMappingsLoader
{
    /// <summary>
    /// Rows need at least five fields so that the schema field at index 4 exists; shorter lines are
    /// skipped silently.
    /// </summary>
    private const int MinColumns = 5;
    private const int NameColumnIndex = 0;
    private const int DatabaseColumnIndex = 3;
    private const int SchemaColumnIndex = 4;
    private const string HeaderFirstColumn = "connectionName";

    [ImportingConstructor]
    public InfPcConnectionMappingsLoader(
        IFileSystemService fileSystemService,
        ILogger logger,
        [Import("ConnectionMappingsFilePath", AllowDefault = true)] string? filePath = null)
    {
        // Result is fixed once construction finishes, so a file that changes later is not reread
        // by this instance.
        Result = Load(fileSystemService, logger, filePath);
    }

    public InfPcConnectionMappingsLoadResult Result { get; }

    private static InfPcConnectionMappingsLoadResult Load(
        IFileSystemService fileSystemService,
        ILogger logger,
        string? filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return InfPcConnectionMappingsLoadResult.Omitted;
        }

        // Only the exception types listed in IsFileAccessException are caught and turned into
        // Invalid; any other exception escapes the constructor.
        try
        {
            string fullPath = fileSystemService.GetFullPath(filePath);
            return LoadFromDisk(fileSystemService, logger, fullPath);
        }
        catch (Exception exception) when (IsFileAccessException(exception))
        {
            logger.LogWarning(exception, "Failed to resolve connection mappings file '{FilePath}'.", filePath);
            return InfPcConnectionMappingsLoadResult.Invalid;
        }
    }

    private static InfPcConnectionMappingsLoadResult LoadFromDisk(
        IFileSystemService fileSystemService,
        ILogger logger,
        string filePath)
    {
        try
        {
            if (!fileSystemService.FileExists(filePath))
            {
                logger.LogWarning("Connection mappings file '{FilePath}' does not exist.", filePath);
                return InfPcConnectionMappingsLoadResult.Invalid;
            }

            using var reader = fileSystemService.CreateFileReader(filePath);
            IReadOnlyDictionary<string, (string Database, string Schema)> mappings = Parse(reader);
            // A file with only a header, only short rows or only blank names ends here as Invalid,
            // not as an empty Loaded result.
            if (mappings.Count == 0)
            {
                logger.LogWarning(
                    "Connection mappings file '{FilePath}' is invalid because it has no usable mapping rows.",
                    filePath);
                return InfPcConnectionMappingsLoadResult.Invalid;
            }

            return new InfPcConnectionMappingsLoadResult(InfPcConnectionMappingsLoadStatus.Loaded, mappings);
        }
        catch (Exception exception) when (IsFileAccessException(exception))
        {
            logger.LogWarning(exception, "Failed to read connection mappings file '{FilePath}'.", filePath);
            return InfPcConnectionMappingsLoadResult.Invalid;
        }
    }

    private static IReadOnlyDictionary<string, (string Database, string Schema)> Parse(TextReader reader)
    {
        var result = new Dictionary<string, (string Database, string Schema)>(StringComparer.OrdinalIgnoreCase);
        bool headerSkipped = false;

        string? line;
        while ((line = reader.ReadLine()) is not null)
        {
            if (string.IsNullOrWhiteSpace(line))
                continue;

            var columns = SplitCsvLine(line);
            if (columns.Count < MinColumns)
                continue;

            // Only the first qualifying row is checked for the header. If its first field is not
            // connectionName it is kept as data, and later rows named connectionName are also
            // treated as data.
            if (!headerSkipped)
            {
                headerSkipped = true;
                if (string.Equals(columns[NameColumnIndex].Trim(), HeaderFirstColumn, StringComparison.OrdinalIgnoreCase))
                    continue;
            }

            string name = columns[NameColumnIndex].Trim();
            string database = columns[DatabaseColumnIndex].Trim();
            string schema = columns[SchemaColumnIndex].Trim();
            // Rows with a blank name are ignored. A repeated name, in any letter case, overwrites
            // the earlier row, so the last one wins.
            if (!string.IsNullOrEmpty(name))
                result[name] = (database, schema);
        }

        return new ReadOnlyDictionary<string, (string Database, string Schema)>(result);
    }

    private static bool IsFileAccessException(Exception exception)
    {
        return exception is IOException or UnauthorizedAccessException or SecurityException or NotSupportedException
            or ArgumentException;
    }

    private static List<string> SplitCsvLine(string line)
    {
        var result = new List<string>();
        var current = new StringBuilder();
        bool inQuotes = false;

        // Fields split on commas outside quotes and are not trimmed here. A quote starts quoting
        // only at the start of a field, a doubled quote inside quotes gives one quote, and other
        // quotes are kept as text. For example, "a,b",x gives a,b and x, and "a""b" gives a"b.
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    current.Append(c);
                }
            }
            else
            {
                if (c == '"' && current.Length == 0)
                {
                    inQuotes = true;
                }
                else if (c == ',')
                {
                    result.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
        }

        // The last field is always added, so a trailing comma gives an empty final field.
        result.Add(current.ToString());
        return result;
    }
}
