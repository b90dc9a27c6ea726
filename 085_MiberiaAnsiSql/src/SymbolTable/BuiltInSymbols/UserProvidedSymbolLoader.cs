/*
 * Loads user-supplied .json and .csv symbol files from one directory through the base
 * SymbolLoader; reporting IsBuiltIn as false makes providers flag loaded scopes as provided. Files
 * are read in file-name order, each through the reader exported for its extension, and each item
 * goes to CreateSymbol. Failures are contained at three levels: a single item, a single file, or
 * the whole directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

[Export]
public class UserProvidedSymbolLoader : SymbolLoader
{
    /// <summary>
    /// Extension matching ignores case, so ".JSON" passes this filter.
    /// </summary>
    private static readonly HashSet<string> SupportedExtensions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".json", ".csv" };

    public override bool IsBuiltIn => false;

    /// <summary>
    /// Loads user-provided symbols from the specified directory.
    /// All errors encountered are gracefully handled and logged.
    /// Skips files with unsupported extensions and continues processing.
    /// </summary>
    /// <param name="directoryPath">The directory containing symbol files.</param>
    public void LoadUserProvidedSymbols(string directoryPath)
    {
        // A null path or a missing directory throws before the try block, so the caller receives
        // these exceptions unwrapped.
        ArgumentNullException.ThrowIfNull(directoryPath);

        if (!Directory.Exists(directoryPath))
        {
            throw new DirectoryNotFoundException($"Directory not found: {directoryPath}");
        }

        try
        {
            // Only the top level is listed, and sorting by name fixes the load order; for example,
            // a.json loads before b.csv.
            var files = Directory.GetFiles(directoryPath, "*.*", SearchOption.TopDirectoryOnly)
                .Where(file => SupportedExtensions.Contains(Path.GetExtension(file)))
                .OrderBy(Path.GetFileName);

            foreach (var filePath in files)
            {
                try
                {
                    using var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    using var streamReader = new StreamReader(fileStream);
                    var extension = Path.GetExtension(filePath);
                    // If no reader is exported for this extension, the file is skipped without a
                    // log entry.
                    var reader = GetReader(extension);
                    if (reader == null)
                    {
                        continue;
                    }

                    // A lazy reader such as JsonReader parses only when the loop below starts
                    // enumerating, so a malformed file fails in the file-level catch and not the
                    // item-level one.
                    var symbolsData = reader.Read(streamReader);
                    if (symbolsData == null)
                    {
                        continue;
                    }

                    foreach (var symbolData in symbolsData)
                    {
                        try
                        {
                            // Nothing is logged for an item whose type has no provider beyond a
                            // debug line, and the remaining items still load.
                            if (!CreateSymbol(symbolData))
                            {
                                var symbolType = symbolData.GetSymbolType();
                                logger?.LogDebug($"No provider found for type {symbolType}, skipped.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Symbols created before the failure stay in place.
                            logger?.LogDebug(ex, $"Failed to create symbol from element in file {filePath}. Continuing with next element. Please check the details {ex.Message}, {ex.StackTrace}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors in opening, reading or parsing one file are logged, and loading moves
                    // on to the next file.
                    logger?.LogDebug(ex, $"Failed to process file {filePath}. Continuing with next file. Please check the details {ex.Message}, {ex.StackTrace}");
                }
            }
        }
        catch (Exception ex)
        {
            // Only errors outside the per-file handling, such as a failure to list the directory,
            // reach here; they are wrapped with the directory path.
            throw new InvalidOperationException($"Failed to load user-provided symbols from {directoryPath}", ex);
        }
    }
}
